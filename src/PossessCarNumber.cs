/*
 * Adds one to the owned-car statistic for each successful purchase event from PlayerCarManage, on
 * top of the starting value of 1. The listener lives from InitAwake to OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 擁有多少魅力修改車數目
/// 初始值為1
/// </summary>
public class PossessCarNumber : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		PlayerCarManage.RegisterOnSuccessPurchaseCarListener(OnCarPurchaseListener);
	}
	#endregion
	
	#region Unity中腳本消失時調用
	private void OnDestroy()
	{
		PlayerCarManage.UnRegisterOnSuccessPurchaseCarListener(OnCarPurchaseListener);
	}
	#endregion
	
	#region 購car事件監聽器
	/// <summary>
	/// 購car事件監聽器
	/// </summary>
	public void OnCarPurchaseListener(int carID)
	{
		AchievementStatisicsRecord.AddPossessCarNumber(1);
	}
	#endregion
}
