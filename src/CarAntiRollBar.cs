/*
 * The anti-roll bar of one axle of the player car. Each physics step it compares how far the
 * axle's two wheels are compressed and pushes the body down on the compressed side and up on the
 * other, scaled by the AntiRollFactor that CarControl sets.
 */
using UnityEngine;

/// <summary>
/// Anti-roll bar: pushes the body by the difference in its two wheels' compression
/// </summary>
public class CarAntiRollBar : MonoBehaviour {

	public CarWheel wheelL;
	public CarWheel wheelR;
	public float AntiRoll = 5000f;	// stiffness of the bar

	[HideInInspector]
	public float AntiRollFactor = 1f;	// factor CarControl sets each frame

	private Rigidbody m_rigidbody;

	void Awake(){
		m_rigidbody = GetComponentInParent<Rigidbody>();
	}

	void FixedUpdate(){
		if(null == wheelL || null == wheelR || null == m_rigidbody){
			return;
		}
		WheelCollider colliderL = wheelL.getWheelCollider();
		WheelCollider colliderR = wheelR.getWheelCollider();

		// suspension travel: 0 fully compressed, 1 fully extended (off the ground)
		float travelL = 1f;
		float travelR = 1f;
		WheelHit hit;
		bool groundedL = colliderL.GetGroundHit(out hit);
		if(groundedL){
			travelL = (-colliderL.transform.InverseTransformPoint(hit.point).y - colliderL.radius) / colliderL.suspensionDistance;
		}
		bool groundedR = colliderR.GetGroundHit(out hit);
		if(groundedR){
			travelR = (-colliderR.transform.InverseTransformPoint(hit.point).y - colliderR.radius) / colliderR.suspensionDistance;
		}

		float antiRollForce = (travelL - travelR) * AntiRoll * AntiRollFactor;
		if(groundedL){
			m_rigidbody.AddForceAtPosition(colliderL.transform.up * -antiRollForce, colliderL.transform.position);
		}
		if(groundedR){
			m_rigidbody.AddForceAtPosition(colliderR.transform.up * antiRollForce, colliderR.transform.position);
		}
	}
}
