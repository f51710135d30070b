/*
 * Settings of a drivable car that other scripts change while it is driven: where it stands
 * (SetPosition, which tells the reset-position listeners), the driven axles, the stabilizer mode
 * that picks its engine sounds, the TC/ESP/ABS assists that CarControl applies, and the trailer
 * that sets a stuck or overturned car back on its wheels.
 */
using UnityEngine;

/// <summary>
/// Car settings: placing, driven axles, stabilizer mode, assists and the trailer
/// </summary>
public class CarSetting : MonoBehaviour {

	#region enum
	/// <summary>
	/// Stabilizer mode (picks the engine sounds)
	/// </summary>
	public enum CarStabilizerMode
	{
		Normal,
		Comfort,
		Offroad,
		Sport,
	}

	/// <summary>
	/// Driven axles
	/// </summary>
	public enum TractionAxleType
	{
		FrontDrive,
		BackDrive,
		FourDrive,
	}
	#endregion

	#region member variable
	public CarStabilizerMode stabilizerMode = CarStabilizerMode.Normal;
	public TractionAxleType m_tractionAxleType = TractionAxleType.FourDrive;

	/// <summary>
	/// Height the trailer lifts the car by
	/// </summary>
	public float trailerHeight = 1f;

	private CarControl m_carControl;

	/// <summary>
	/// Sent when the car is placed anew
	/// </summary>
	private static System.Action OnResetPosition;
	#endregion

	void Awake(){
		m_carControl = GetComponent<CarControl>();
		SetTractionAxleType(m_tractionAxleType);
	}

	/// <summary>
	/// Sets the driven axles: front drive gives all motor torque to the front wheels, back drive to the back ones, four-wheel drive shares it
	/// </summary>
	public void SetTractionAxleType(TractionAxleType tractionAxleType){
		m_tractionAxleType = tractionAxleType;
		switch(tractionAxleType)
		{
		case TractionAxleType.FrontDrive:
			m_carControl.motorBalance = 0f;
			break;
		case TractionAxleType.BackDrive:
			m_carControl.motorBalance = 1f;
			break;
		case TractionAxleType.FourDrive:
			m_carControl.motorBalance = 0.5f;
			break;
		}
	}

	#region position
	/// <summary>
	/// Places the car at a position and heading, stopped; with isResetListener the reset-position listeners hear it
	/// </summary>
	public void SetPosition(Vector3 position, Vector3 eulerAngles, bool isResetListener){
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
		transform.position = position;
		transform.eulerAngles = eulerAngles;

		if(isResetListener && null != OnResetPosition){
			OnResetPosition();
		}
	}

	/// <summary>
	/// Places the car at an object's position and heading
	/// </summary>
	public void SetPosition(Transform target, bool isResetListener){
		SetPosition(target.position, target.eulerAngles, isResetListener);
	}

	public static void RegisterOnResetPositionListener(System.Action listener){
		OnResetPosition += listener;
	}
	public static void UnRegisterOnResetPositionListener(System.Action listener){
		OnResetPosition -= listener;
	}
	#endregion

	#region trailer
	/// <summary>
	/// Trailer: lifts a stuck or overturned car by trailerHeight and sets it upright, keeping its heading
	/// </summary>
	public void UseTrailer(){
		SetPosition(transform.position + Vector3.up * trailerHeight, new Vector3(0f, transform.eulerAngles.y, 0f), true);
	}
	#endregion

	#region assists
	public bool getCarTC(){
		return m_carControl.autoMotorMax;
	}
	public void setCarTC(bool state){
		m_carControl.autoMotorMax = state;
	}

	public bool getCarESP(){
		return m_carControl.autoSteerMax;
	}
	public void setCarESP(bool state){
		m_carControl.autoSteerMax = state;
	}

	public bool getCarABS(){
		return m_carControl.autoBrakeMax;
	}
	public void setCarABS(bool state){
		m_carControl.autoBrakeMax = state;
	}
	#endregion
}
