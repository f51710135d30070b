/*
 * Counts crash events of type StreetLight from CrashDetect, one per event, into the telegraph-pole
 * statistic; other crash types are ignored. Registered in InitAwake, removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 撞到多少路燈
/// </summary>
public class HitTelegraphPole : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		CrashDetect.RegisterCrashListener(OnCrashTelegraphPole);
	}
	#endregion
	
	#region 取消路燈撞擊監聽
	private void OnDestroy()
	{
		CrashDetect.UnRegisterCrashListener(OnCrashTelegraphPole);
	}
	#endregion
	
	#region 路燈撞擊監聽器
	private void OnCrashTelegraphPole(CrashType crashType, Vector3 position)
	{
		if (crashType == CrashType.StreetLight) {
			AchievementStatisicsRecord.AddHitTelegraphPoleNum(1);
		}
	}
	#endregion
}
