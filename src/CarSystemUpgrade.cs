/*
 * Splits car level-ups by technology type into separate upgrade counters. The listener is
 * registered in InitAwake and removed in OnDestroy, and the car ID and grade are ignored.
 */
using UnityEngine;

/// <summary>
/// 成就記錄
/// 系統升級
/// </summary>
public class CarSystemUpgrade : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		PlayerCarManage.RegisterOnSuccessLevelUpCarListener(OnCarUpgradeListener);
	}
	#endregion
	
	#region Unity中腳本消失時調用
	private void OnDestroy()
	{
		PlayerCarManage.UnRegisterOnSuccessLevelUpCarListener(OnCarUpgradeListener);
	}
	#endregion
	
	#region 碳升級事件監聽器
	/// <summary>
	/// 碳升級事件監聽器
	/// </summary>
	public void OnCarUpgradeListener(TechnologyPointType technologyPointType, int carID, int grade)
	{
		// Each event adds exactly one to the Power, Control or Brake count. Any other type falls
		// through without counting.
		switch (technologyPointType)
		{
			case TechnologyPointType.Power:
				AchievementStatisicsRecord.AddPowerUpgradeNum(1);
				break;
				
			case TechnologyPointType.Control:
				AchievementStatisicsRecord.AddControlUpgradeNum(1);
				break;
				
			case TechnologyPointType.Brake:
				AchievementStatisicsRecord.AddBrakeUpgradeNum(1);
				break;
		}
	}
	#endregion
}
