/*
 * Measures, each frame, how long the current car stays at or above 120 km/h with ESP, ABS and
 * traction control all off. When the stretch beats the stored best, it stores the new value in
 * whole seconds in AchievementStatisicsRecord.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 關閉輔助時速度到達120KM/H持續的時間
/// </summary>
public class CloseAssist_120KMP_Time : AchievementCheck
{
	#region 要件
	public CarControl m_carControl;
	public CarSetting m_carSetting;
	#endregion
	
	#region 實現參數
	public float continuityTime;
	#endregion
	
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{ 
		if (null != Singleton<GameControl>.Instance) {
			m_carControl = Singleton<GameControl>.Instance.currentCarControl;
			m_carSetting = m_carControl.gameObject.GetComponent<CarSetting>();
		}
	}
	#endregion
	
	#region 記錄結算時間
	/// <summary>
	/// 記錄結算時間
	/// </summary>
	private void Update()
	{								
		// Without a car, an active car object or its CarSetting, the frame is skipped and
		// continuityTime keeps its value.
		if (m_carControl == null || !m_carControl.gameObject.activeSelf || m_carSetting == null) {
			return;
		} 
		
		
		//輔助關閉的測試
		if (!m_carSetting.getCarESP() && !m_carSetting.getCarABS() && !m_carSetting.getCarTC()) {
			
			//速度的真實單位為 米 / 秒, 所以需要換算到 KM / 小時
			float carSpeed = m_carControl.rigidbody.velocity.magnitude * 3.6f;
			if (carSpeed >= 120) {
				
				//速度為120KM/H的時候進行計算
				continuityTime += Time.deltaTime;
				// Compares whole seconds: a run of 5.8 s against a stored 5 does not record, but
				// it does at 6.0.
				if ((int)continuityTime > AchievementStatisicsRecord.GetCloseAssist_120KMP_Time()) {
					AchievementStatisicsRecord.setCloseAssist_120KMP_Time((int)continuityTime);
				}
			} else {
				continuityTime = 0;
			}
		} else {
			continuityTime = 0;
		}
	}
	#endregion
}
