/*
 * Counts the distinct small-game levels won in each mode. On each completion event it builds a
 * PlayerPrefs key per mode and level. Only when that key is still 0 does it bump the matching
 * completion counter and set the key to 1. Null info is ignored.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 破壞模式, 安全模式, 試玩模式 任意模式取得關卡
/// </summary>
public class CompleteSmallGame : AchievementCheck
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
		if (smallGameInfo == null) {
			return;
		}
		
		string strKey = string.Empty;
		int keyValue = 0;

		switch (smallGameInfo.smallGameType) {
		case SmallGameType.Destruction:
			// For level 3 the key is CompleteDestruction3. A second win of that level finds 1 and
			// adds nothing.
			strKey = "CompleteDestruction" + smallGameInfo.smallGameLevel;
			keyValue = PlayerPrefs.GetInt(strKey, 0);
			if (keyValue == 0) {
				AchievementStatisicsRecord.AddCompleteDestrutionNum();
				PlayerPrefs.SetInt(strKey, 1);
			}
			break;
		case SmallGameType.Trial:
			strKey = "CompleteTrial" + smallGameInfo.smallGameLevel;
			keyValue = PlayerPrefs.GetInt(strKey, 0);
			if (keyValue == 0) {
				AchievementStatisicsRecord.AddCompleteTrialNum();
				PlayerPrefs.SetInt(strKey, 1);
			}
			break;
		case SmallGameType.SafeDriving:
			strKey = "CompleteSafeDriving" + smallGameInfo.smallGameLevel;
			keyValue = PlayerPrefs.GetInt(strKey, 0);
			if (keyValue == 0) {
				AchievementStatisicsRecord.AddCompleteSafeDrivingNum();
				PlayerPrefs.SetInt(strKey, 1);
			}
			break;
		default:
			// Types other than the three modes are only logged, with no count.
			Debug.Log("CompleteSmallGame OnCompleteSmallGameListener ！！！！！！");
			break;
		}
	}
	#endregion
	#endregion
}
