/*
 * Listens for a successful car purchase from PlayerCarManage. On the first one it removes its own
 * listener, records the FirstUnlockCar detect achievement and recycles itself; the car ID is not
 * used.
 */
using UnityEngine;

/// <summary>
/// 初次解鎖新車
/// 觸發條件 : 車輛解鎖成功
/// </summary>
public class Ach_FristUnlockCar : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		PlayerCarManage.RegisterOnSuccessPurchaseCarListener(OnSuccessPurchaseCarListener);
    }
	#endregion
	
	#region 事件
	#region 車輛解鎖成功
	private void OnSuccessPurchaseCarListener(int carID)
	{
		//取消監聽
		PlayerCarManage.UnRegisterOnSuccessPurchaseCarListener(OnSuccessPurchaseCarListener);
		
		//記錄成就完成, UIAchievementResult會監聽成就的完成
		AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstUnlockCar);

		//回收
		thisControl.recycle(this);
	}
	#endregion
	#endregion
}
