/*
 * Settings of a drivable car that other scripts change while it is driven: where it stands
 * (SetPosition, which tells the reset-position listeners), the driven axles, the stabilizer mode
 * that picks its engine sounds, the TC/ESP/ABS assists that CarControl applies, and the trailer
 * that sets a stuck or overturned car back on its wheels.
 */
using UnityEngine;

/// <summary>
/// 汽车设置: 位置重置、驱动方式、稳定模式、辅助系统开关与拖车
/// </summary>
public class CarSetting : MonoBehaviour {

	#region enum
	/// <summary>
	/// 稳定模式(决定发动机音效)
	/// </summary>
	public enum CarStabilizerMode
	{
		Normal,
		Comfort,
		Offroad,
		Sport,
	}

	/// <summary>
	/// 驱动方式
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
	/// 拖车把车抬起的高度
	/// </summary>
	public float trailerHeight = 1f;

	private CarControl m_carControl;

	/// <summary>
	/// 车子位置重置事件
	/// </summary>
	private static System.Action OnResetPosition;
	#endregion

	void Awake(){
		m_carControl = GetComponent<CarControl>();
		SetTractionAxleType(m_tractionAxleType);
	}

	/// <summary>
	/// 设置驱动方式: 前驱动力全给前轮, 后驱全给后轮, 四驱平分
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
	/// 把车放到指定位置与朝向并停住; isResetListener 为 true 时通知位置重置的监听者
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
	/// 把车放到某个物体的位置与朝向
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
	/// 拖车: 把卡住或翻倒的车抬起 trailerHeight, 摆正车身, 保留车头方向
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
