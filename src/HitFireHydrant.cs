/*
 * Turns crash events from CrashDetect into the fire-hydrant hit count. Only CrashType.FireHydrant
 * adds one, and other crash types are ignored. Registered in InitAwake, removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 ・獎勵撞到多少次, 消火栓 只是形象名稱而已
/// </summary>
public class HitFireHydrant : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		CrashDetect.RegisterCrashListener(OnCrashFireHydrant);
	}
	#endregion
	
	#region 取消消火栓撞擊監聽
	private void OnDestroy()
	{
		CrashDetect.UnRegisterCrashListener(OnCrashFireHydrant);
	}
	#endregion
	
	#region 消火栓撞擊監聽器
	private void OnCrashFireHydrant(CrashType crashType, Vector3 position)
	{
		if (crashType == CrashType.FireHydrant) {
			AchievementStatisicsRecord.AddHitFireHydrantNum(1);
		}
	}
	#endregion
}
