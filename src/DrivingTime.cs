/*
 * Adds real elapsed time spent outside the Main scene to the driving-time statistic. It uses
 * Time.unscaledTime, so time-scale changes do not affect it. The start mark is reset on every
 * scene load outside Main and settled when Main is loaded, on focus loss, and on quit.
 */
using UnityEngine;

/// <summary>
/// 成就記錄
/// 累計駕駛時間
/// </summary>
public class DrivingTime : AchievementCheck
{
	private float startTime;

	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		startTime = Time.unscaledTime;
	}
	#endregion
	
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{
		if (GlobalData.SceneType != SceneType.Main) {
			startTime = Time.unscaledTime;
		} else {
			// Casting truncates, so 59.9 seconds adds 59; the fraction is lost at each settlement.
			AchievementStatisicsRecord.AddDrivingTime((int)(Time.unscaledTime - startTime));
			
			startTime = Time.unscaledTime;
		}
	}
	#endregion
	
	#region 遊戲暫停的時候
	public void OnApplicationFocus(bool focusStatus)
	{
		if (!focusStatus && GlobalData.SceneType != SceneType.Main) {
			AchievementStatisicsRecord.AddDrivingTime((int)(Time.unscaledTime - startTime));
			
			startTime = Time.unscaledTime;
		}
		
		if (focusStatus && GlobalData.SceneType != SceneType.Main) {
			startTime = Time.unscaledTime;
		}
	}
	#endregion
	
	#region 遊戲退出的時候
	public void OnApplicationQuit()
	{
		if (GlobalData.SceneType != SceneType.Main) {
			AchievementStatisicsRecord.AddDrivingTime((int)(Time.unscaledTime - startTime));
		}
	}
	#endregion
}
