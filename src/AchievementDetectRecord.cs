/*
 * Records a first-time event of the game (Detect achievements) once: AchievementManage marks the
 * matching achievements complete, and the completion banner shows them.
 */
using UnityEngine;

/// <summary>
/// 首次事件成就記錄
/// </summary>
public static class AchievementDetectRecord
{
	/// <summary>
	/// 記錄首次事件, 已完成的不再記錄
	/// </summary>
	public static void RecordAchievement(AchievementDetectType detectType)
	{
		if (AchievementManage.CheckDetectCompleteState(detectType))
		{
			return;
		}

		AchievementManage.RecordAchievementDetect(detectType);
	}
}
