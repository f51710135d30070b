/*
 * One wheel of the player car. CarControl sets its friction curves and factors at Start and the
 * motor and brake slip it wants each physics step; the wheel turns them into the torque, brake
 * torque and friction of its WheelCollider, and records whether it touches the ground.
 */
using UnityEngine;

/// <summary>
/// 汽车车轮: 把 CarControl 给出的动力/刹车滑移换算成车轮碰撞体的扭矩
/// </summary>
[RequireComponent(typeof(WheelCollider))]
public class CarWheel : MonoBehaviour {

	#region member variable
	public CarFrictionCurve forwardFrictionCurve = new CarFrictionCurve();
	public CarFrictionCurve sidewaysFrictionCurve = new CarFrictionCurve();

	public float motorForceFactor = 1f;		// 加速时纵向摩擦的倍数
	public float brakeForceFactor = 1f;		// 刹车时纵向摩擦的倍数
	public float sidewaysDriftFriction = 1f;	// 漂移(刹车滑移达到最大)时横向摩擦的倍数
	public float sidewaysForceFactor = 1f;		// 前后轮各自的横向抓地
	public float performancePeak = 5f;		// 纵向摩擦最大时的滑移速度
	public float MaxStaticFriction = 2000f;	// 滑移达到峰值时轮胎能传递的最大力

	[HideInInspector]
	public float inputMotorTorqueSlip;	// CarControl 要求的动力滑移
	[HideInInspector]
	public float inputBrakeTorqueSlip;	// CarControl 要求的刹车滑移
	[HideInInspector]
	public bool m_onGround;				// 车轮是否着地

	private WheelCollider m_wheelCollider;
	private float forwardPeakSlip;
	private float forwardMaxSlip;
	#endregion

	public WheelCollider getWheelCollider(){
		if(null == m_wheelCollider){
			m_wheelCollider = GetComponent<WheelCollider>();
		}
		return m_wheelCollider;
	}

	public float getForwardPeakSlip(){
		return forwardPeakSlip;
	}

	public float getForwardMaxSlip(){
		return forwardMaxSlip;
	}

	/// <summary>
	/// 由摩擦曲线与 performancePeak 求出纵向摩擦最大与完全打滑时的滑移
	/// </summary>
	public void CalculationFrictionPeak(){
		forwardPeakSlip = performancePeak * forwardFrictionCurve.extremumSlip;
		forwardMaxSlip = performancePeak * forwardFrictionCurve.asymptoteSlip;
	}

	void OnDisable(){
		getWheelCollider().motorTorque = 0f;
		getWheelCollider().brakeTorque = 0f;
	}

	void FixedUpdate(){
		WheelCollider wheelCollider = getWheelCollider();
		m_onGround = wheelCollider.isGrounded;

		// 峰值滑移时的扭矩 = 最大静摩擦力 × 半径
		float torquePerSlip = PublicTools.IsFloatGreaterZero(forwardPeakSlip) ? MaxStaticFriction * wheelCollider.radius / forwardPeakSlip : 0f;
		wheelCollider.motorTorque = inputMotorTorqueSlip * torquePerSlip;
		wheelCollider.brakeTorque = inputBrakeTorqueSlip * torquePerSlip;

		float forwardFactor = 1f;
		if(PublicTools.IsFloatGreaterZero(Mathf.Abs(inputMotorTorqueSlip))){
			forwardFactor = motorForceFactor;
		}else if(PublicTools.IsFloatGreaterZero(inputBrakeTorqueSlip)){
			forwardFactor = brakeForceFactor;
		}
		float sidewaysFactor = sidewaysForceFactor;
		if(PublicTools.IsFloatGreaterZero(forwardMaxSlip) && inputBrakeTorqueSlip >= forwardMaxSlip){
			sidewaysFactor *= sidewaysDriftFriction;
		}
		wheelCollider.forwardFriction = forwardFrictionCurve.ToWheelFrictionCurve(forwardFactor);
		wheelCollider.sidewaysFriction = sidewaysFrictionCurve.ToWheelFrictionCurve(sidewaysFactor);
	}
}
