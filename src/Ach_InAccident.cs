/*
 * On scene load it recycles itself if the FirstInAccident detect is already complete. Otherwise it
 * attaches an InAccidentDetect component to the current car, which records that detect whenever
 * the car collides with an object on the AICar layer.
 */
using UnityEngine;

/// <summary>
/// 初次發生交通意外
/// 觸發條件 : 意外碰撞
/// </summary>
public class Ach_InAccident : AchievementCheck
{
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{
		//Detect紀錄不重複調用
		if (AchievementManage.CheckDetectCompleteState(AchievementDetectType.FirstInAccident)) {
			thisControl.recycle(this);
			return;
		}
		
		if (null != Singleton<GameControl>.Instance) {
			CarControl carControl = Singleton<GameControl>.Instance.currentCarControl;
			if (null != carControl) {
                carControl.gameObject.AddComponent<InAccidentDetect>();
			}
		}
	}
	#endregion
}

public class InAccidentDetect : MonoBehaviour
{
	private void OnCollisionEnter(Collision collision)
	{
		if (LayerMask.NameToLayer("AICar") == collision.gameObject.layer) {
			AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstInAccident);
		}
	}
}
