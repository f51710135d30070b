/*
 * On scene load, subscribes to clicks on the daily gift panel's good-luck button. The first click
 * removes that subscription, records the FirstLuckdraw detect achievement and recycles the
 * checker. Nothing is hooked when uiDailyGift or its UIDailyGift component is missing.
 */
using UnityEngine;

/// <summary>
/// 輪每日幸运转盘
/// 觸發條件 : 輪每日幸运转盘按下
/// </summary>
public class Ach_LuckDraw : AchievementCheck
{
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{
		if (null != Singleton<UIControl>.Instance.uiDailyGift) {
			UIDailyGift uIDailyGift = Singleton<UIControl>.Instance.uiDailyGift.GetComponent<UIDailyGift>();
			if (null != uIDailyGift) {
				UIEventListener.Get(uIDailyGift.btnGoodLuck.gameObject).onClick += OnLuckDrawListener;
			}
		}
	}
	#endregion
	
	#region 事件
	#region 每日幸运转盘按扭按下
	private void OnLuckDrawListener(GameObject button)
	{
		//取消監聽
		UIEventListener.Get(button.gameObject).onClick -= OnLuckDrawListener;
		
		//記錄成就完成, UIAchievementResult會監聽成就的完成
		AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstLuckdraw);
		
		//回收
		thisControl.recycle(this);
    }
	#endregion
	#endregion
}
