/*
 * Drives one signal. CloseRoad shows red and moves this object to the collider's x and z at height
 * 0. OpenRoad shows green, lifts the object to height 20 and fires OnOpenRoad. Start closes the
 * road, so each light begins red.
 */
using UnityEngine;
/// <summary>
/// Traffic light.
/// </summary>
public class TrafficLight : MonoBehaviour {
	public System.Action OnOpenRoad;
	public Transform lightRed;
	public Transform lightGreen;
	public Transform lightYellow;
	public Transform thisCollider;
	private Vector3 targetPosition;
	[HideInInspector]
	public RoadCurrentState roadCurrentState = RoadCurrentState.OFF;

	void Start () {
		CloseRoad ();
	}
	
	/// <summary>
	/// Opens the road.
	/// </summary>
	public void OpenRoad()
	{
		roadCurrentState = RoadCurrentState.ON;
		if (lightRed) {
			lightRed.gameObject.SetActive (false);	
		}
		if (lightGreen) {
			lightGreen.gameObject.SetActive (true);	
		}

		// thisCollider must be assigned: both methods read its position unchecked, unlike the
		// light fields.
		targetPosition = thisCollider.position;
		targetPosition.y = 20;
		transform.position = targetPosition;

		if (OnOpenRoad != null) {
			OnOpenRoad ();	
			// Clearing the handler after the call makes each subscription fire once, so a listener
			// must subscribe again to hear the next opening.
			OnOpenRoad = null;
		}
	}
	
	/// <summary>
	/// Closes the road.
	/// </summary>
	public void CloseRoad()
	{
		roadCurrentState = RoadCurrentState.OFF;
		if (lightRed) {
			lightRed.gameObject.SetActive (true);	
		}
		if (lightGreen) {
			lightGreen.gameObject.SetActive (false);	
		}

		targetPosition = thisCollider.position;
		targetPosition.y = 0;
		transform.position = targetPosition;
	}
}
