using UnityEngine;

/// <summary>
/// 教程通關
/// 觸發條件 : a scene load once TutorialManage records the tutorial finished
/// </summary>
public class Ach_CompleteTutorial : AchievementCheck
{
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{
		if (!TutorialManage.GetTutorialOperationState()) {
			OnCompleteListener(null);
		}
	}
	#endregion
	
	#region 事件
	#region  Tutorial finished
	private void OnCompleteListener(GameObject button)
	{
		//記錄成就完成, UIAchievementResult會監聽成就的完成
		AchievementDetectRecord.RecordAchievement(AchievementDetectType.CompleteTeaching);
		
		//回收
		thisControl.recycle(this);
    }
	#endregion
	#endregion
}
