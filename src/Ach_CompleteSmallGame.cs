/*
 * Waits for a small-game completion reported by SmallGameControl in any mode. It records the
 * FirstCompleteSmallGame detect achievement once and then recycles itself. The listener is
 * attached in InitAwake and removed inside the handler.
 */
using UnityEngine;

/// <summary>
/// 破壞模式, 安全模式, 試玩模式 任意模式取得關卡
/// 觸發條件 : SmallGameResult 啟動後 + 勝利
/// </summary>
public class Ach_CompleteSmallGame : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		SmallGameControl.RegisterOnSmallGameCompleteListener(OnCompleteSmallGameListener);
	}
	#endregion
	
	#region 事件
	#region 小遊戲通關監聽器
	public void OnCompleteSmallGameListener(SmallGameInfoStruct smallGameInfo)
	{
		// A null info is ignored and the listener stays attached for a later completion.
		if (smallGameInfo == null) {
			return;
		}
		
		//取消監聽
		SmallGameControl.UnRegisterOnSmallGameCompleteListener(OnCompleteSmallGameListener);
		
		//記錄成就完成, UIAchievementResult會監聽成就的完成
		AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstCompleteSmallGame);
        
		//回收
		thisControl.recycle(this);
	}
	#endregion
	#endregion
}
