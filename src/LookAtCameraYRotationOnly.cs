/*
 * Turns the object about its vertical axis to match the main camera's yaw plus offsetY, keeping
 * its own x and z angles. The turn is smoothed each frame by speedRotate times delta time.
 */
using UnityEngine;

/// <summary>
/// Billboard 
/// </summary>
public class LookAtCameraYRotationOnly : MonoBehaviour {

	public Camera cameraToLookAt;
	
	public float offsetY;

	Vector3 eulerAngles;

	float eulerAnglesY;

	public float speedRotate = 10;
	
	void Awake () {

		cameraToLookAt = Camera.main;
	}
	
	
	void Update () {

		eulerAngles = transform.eulerAngles;
		
		eulerAnglesY = cameraToLookAt.transform.eulerAngles.y;
		
		eulerAngles.y = eulerAnglesY + offsetY;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(eulerAngles), speedRotate * Time.deltaTime);
	}



}
