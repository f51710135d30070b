/*
 * Listens for a successful car level-up from PlayerCarManage. On the first one, of any technology
 * type, it removes its listener, records the FirstUpgradeCar detect achievement and recycles
 * itself.
 */
using UnityEngine;

/// <summary>
/// 初次升級車輛
/// 觸發條件 : 車輛升級成功
/// </summary>
public class Ach_FristUpgradeCar : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		PlayerCarManage.RegisterOnSuccessLevelUpCarListener(OnCarUpgrade);
    }
	#endregion
	
	#region 事件
	#region 車輛升級監聽器
	private void OnCarUpgrade(TechnologyPointType technologyPointType, int carID, int grade)
	{
		//取消監聽
		PlayerCarManage.UnRegisterOnSuccessLevelUpCarListener(OnCarUpgrade);
		
		//記錄成就完成, UIAchievementResult會監聽成就的完成
		AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstUpgradeCar);
		
		//回收
		thisControl.recycle(this);
	}
	#endregion
	#endregion
}
