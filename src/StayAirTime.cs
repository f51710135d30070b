/*
 * Times how long the current car stays airborne and upright, with all four wheels off the ground
 * and its up axis above the horizontal. Once the flight passes 3 seconds, it reports it to
 * SetStayAirTime. Pause and resume events toggle isRunning, so paused frames neither add time nor
 * reset it. These listeners are registered in OnEnable and removed in OnDisable.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 騰空飛行多少時間
/// </summary>
public class StayAirTime : AchievementCheck
{
	#region 遊戲元素
	public CarControl m_carControl;
	#endregion
	
	#region 實現參數
	public float timeStayAir;
	public bool isRunning = true;
	#endregion
	
	private void OnEnable()
	{
		GameControl.RegisterOnPauseListener(OnGamePause);
		GameControl.RegisterOnResumeListener(OnGameResume);
	}
	
	private void OnDisable()
	{
		GameControl.UnRegisterOnPauseListener(OnGamePause);
		GameControl.UnRegisterOnResumeListener(OnGameResume);
	}

	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{ 
		if (null != Singleton<GameControl>.Instance) {
			m_carControl = Singleton<GameControl>.Instance.currentCarControl;
		}
	}
	#endregion
	
	#region 記錄騰空時間
	/// <summary>
	/// 記錄騰空時間
	/// </summary>
	private void Update()
	{
		if (!isRunning) {
			return;
		}
		
		if (m_carControl == null || !m_carControl.gameObject.activeSelf) {
			return;
		} 
		
		//上方向一致的時候為1，相反為-1，垂直的時候距为0
		float checkUp = Vector3.Dot(new Vector3(0, 1, 0), m_carControl.transform.up);
						
		if (!m_carControl.carWheelFL.m_onGround
		&& !m_carControl.carWheelFR.m_onGround
		&& !m_carControl.carWheelBL.m_onGround
		&& !m_carControl.carWheelBR.m_onGround
		&& checkUp > 0) {

			timeStayAir += Time.deltaTime;
			
			// Flights of 3 seconds or less are never reported. After that, every airborne frame
			// reports the growing total, and SetStayAirTime keeps only a longer whole-second best.
			if (timeStayAir > 3f) {
				AchievementStatisicsRecord.SetStayAirTime(timeStayAir);
			}
		} else {
			timeStayAir = 0;
		}             
	}
	#endregion
	
	#region 遊戲暫停的時候
	private void OnGamePause()
	{
		isRunning = false;
	}
	#endregion
	
	#region 遊戲開始的時候
	private void OnGameResume()
	{
		isRunning = true;
	}
	#endregion
}
