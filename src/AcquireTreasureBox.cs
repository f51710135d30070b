/*
 * Counts treasure boxes: every box-obtained event from TreasureBoxManage adds one to the
 * statistic, whatever the box grade, position or group. The listener stays registered from
 * InitAwake until OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 成就記錄
/// 獲得多少個寶箱
/// </summary>
public class AcquireTreasureBox : AchievementCheck
{
	#region Unity中腳本建立後第一次初始化調用
	protected override void InitAwake()
	{
		TreasureBoxManage.RegisterOnGetTreasureBoxListener(OnGetTreasureBoxListener);
	}
	#endregion
	
	#region Unity中腳本消失時調用
	private void OnDestroy()
	{
		TreasureBoxManage.UnRegisterOnGetTreasureBoxListener(OnGetTreasureBoxListener);
	}
	#endregion
	
	#region 宝箱获得监听
	private void OnGetTreasureBoxListener(TreasureBoxGrade treasureBoxGrade, Vector3 position, int group)
	{
		AchievementStatisicsRecord.AddAcquireTreasureBoxNum(1);
	}
	#endregion
}
