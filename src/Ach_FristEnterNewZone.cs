/*
 * On every scene load, records the first-entry detect achievement for the seaport or the mountain
 * scene. It does so only when GlobalData.SceneType matches and that detect is not yet complete;
 * other scene types record nothing.
 */
using UnityEngine;

/// <summary>
/// 初次進入新區域
/// 觸發條件 : 場景加載的時候 & GlobalData.SceneType
/// </summary>
public class Ach_FristEnterNewZone : AchievementCheck
{
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{
		if (GlobalData.SceneType == SceneType.Seaport && !AchievementManage.CheckDetectCompleteState(AchievementDetectType.FirstEnterSeaport)) {
			
			//記錄成就完成, UIAchievementResult會監聽成就的完成
			AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstEnterSeaport);
		}
		
		if (GlobalData.SceneType == SceneType.Mountain && !AchievementManage.CheckDetectCompleteState(AchievementDetectType.FirstEnterMountain)) {
			
			//記錄成就完成, UIAchievementResult會監聽成就的完成
			AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstEnterMountain);
		}
	}
	#endregion
}
