using UnityEngine;

/// <summary>
/// 教程通關
/// 觸發條件 : UIConfirmMessage 跳转教學场景 按鈕按下
/// </summary>
public class Ach_CompleteTutorial : AchievementCheck
{
	#region UI部件
	private UIButton btnExit;
	private UIButton btnConfirm;
	#endregion
	
	#region 事件
	#region  跳轉教學場景 按鈕事件
	private void OnCompleteListener(GameObject button)
	{
		UIEventListener.Get(btnExit.gameObject).onClick -= OnCompleteListener;
		UIEventListener.Get(btnConfirm.gameObject).onClick -= OnCompleteListener;

		//記錄成就完成, UIAchievementResult會監聽成就的完成
		AchievementDetectRecord.RecordAchievement(AchievementDetectType.CompleteTeaching);
		
		//回收
		thisControl.recycle(this);
    }
	#endregion
	#endregion
}
