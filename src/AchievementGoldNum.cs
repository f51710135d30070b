/*
 * Keeps the gold statistic in step with the player's gold. Every money change pushes the current
 * gold amount to AchievementStatisicsRecord, which keeps only a new high. The listener lives from
 * InitAwake to OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 金錢餘額多少
/// </summary>
public class AchievementGoldNum : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		PlayerPossessData.RegisterOnMoneyChangeListener(OnAchievementGoldNumListener);
	}
	#endregion
	
	#region Unity中腳本消失時調用
	private void OnDestroy()
	{
		PlayerPossessData.UnRegisterOnMoneyChangeListener(OnAchievementGoldNumListener);
	}
	#endregion
	
	#region 事件
	#region 金錢變化監聽器
	private void OnAchievementGoldNumListener()
	{
		AchievementStatisicsRecord.SetAchievementGoldNum(PlayerPossessData.GetMoneyNum(MoneyType.Gold));
	}
	#endregion
	#endregion
}
