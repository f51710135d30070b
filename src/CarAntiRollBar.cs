/*
 * The anti-roll bar of one axle of the player car. Each physics step it compares how far the
 * axle's two wheels are compressed and pushes the body down on the compressed side and up on the
 * other, scaled by the AntiRollFactor that CarControl sets.
 */
using UnityEngine;

/// <summary>
/// 防侧翻杆: 按左右车轮的压缩差给车身施力
/// </summary>
public class CarAntiRollBar : MonoBehaviour {

	public CarWheel wheelL;
	public CarWheel wheelR;
	public float AntiRoll = 5000f;	// 防侧翻杆的刚度

	[HideInInspector]
	public float AntiRollFactor = 1f;	// CarControl 每帧设置的系数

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

		// 悬挂伸展比例: 0 完全压缩, 1 完全伸展(离地)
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
