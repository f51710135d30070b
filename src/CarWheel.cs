/*
 * One wheel of the player car. CarControl sets its friction curves and factors at Start and the
 * motor and brake slip it wants each physics step; the wheel turns them into the torque and
 * friction of its WheelCollider, gives it the brake slip as brake torque, in CarControl's units
 * as CarAudio reads it, and records whether it touches the ground.
 */
using UnityEngine;

/// <summary>
/// A car wheel: turns CarControl's motor and brake slip into its wheel collider's torques
/// </summary>
[RequireComponent(typeof(WheelCollider))]
public class CarWheel : MonoBehaviour {

	#region member variable
	public CarFrictionCurve forwardFrictionCurve = new CarFrictionCurve();
	public CarFrictionCurve sidewaysFrictionCurve = new CarFrictionCurve();

	public float motorForceFactor = 1f;		// forward friction factor while driven
	public float brakeForceFactor = 1f;		// forward friction factor while braked
	public float sidewaysDriftFriction = 1f;	// sideways friction factor while drifting (brake slip at its maximum)
	public float sidewaysForceFactor = 1f;		// sideways grip of this axle
	public float performancePeak = 5f;		// slip speed at the forward friction peak
	public float MaxStaticFriction = 2000f;	// force the tyre passes at the peak slip

	[HideInInspector]
	public float inputMotorTorqueSlip;	// motor slip CarControl asks for
	[HideInInspector]
	public float inputBrakeTorqueSlip;	// brake slip CarControl asks for
	[HideInInspector]
	public bool m_onGround;				// touching the ground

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
	/// Slips of the forward friction peak and of full sliding, from the curve and performancePeak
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

		// at the peak slip the torque is the largest static friction force times the radius
		float torquePerSlip = PublicTools.IsFloatGreaterZero(forwardPeakSlip) ? MaxStaticFriction * wheelCollider.radius / forwardPeakSlip : 0f;
		wheelCollider.motorTorque = inputMotorTorqueSlip * torquePerSlip;
		wheelCollider.brakeTorque = inputBrakeTorqueSlip;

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
