/*
 * Adds one to the trial trailer-use statistic for each event raised through CarTrigger's
 * trial-trailer listener. The listener is registered in InitAwake and removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 成就記錄
/// 試玩模式多少次獲取拖車 更換拖車
/// </summary>
public class InTrialUseTrailer : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		CarTrigger.RegisterOnTrialUseTrailerListener(OnInTrialUseTrailerListener);
	}
	#endregion
	
	#region Unity中腳本消失時調用
	private void OnDestroy()
	{
		CarTrigger.UnRegisterOnTrialUseTrailerListener(OnInTrialUseTrailerListener);
	}
	#endregion
	
	#region 試玩模式拖車使用事件監聽器
	/// <summary>
	/// 試玩模式拖車使用事件監聽器
	/// </summary>
	public void OnInTrialUseTrailerListener()
	{
		AchievementStatisicsRecord.AddInTrialUseTrailerNum(1);
	}
	#endregion
}
