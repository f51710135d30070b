/*
 * Records the FristStayAir detect achievement and recycles itself on the first frame the current
 * car has all four wheels off the ground while still upright.
 */
using UnityEngine;

/// <summary>
/// 初次騰空
/// 觸發條件 : 玩家飛上天
/// </summary>
public class Ach_FristStayAir : AchievementCheck
{
	#region 遊戲元素
	public CarControl m_carControl;
	#endregion
	
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{ 
		if (null != Singleton<GameControl>.Instance) {
			m_carControl = Singleton<GameControl>.Instance.currentCarControl;
		}
	}
	#endregion
	
	#region 實現update
	private void Update()
	{
		if (null != m_carControl) {
			
			//上方向一致的時候為1，相反為-1，垂直的時候距为0
			float checkUp = Vector3.Dot(new Vector3(0, 1, 0), m_carControl.transform.up);
							
			// checkUp > 0 keeps the car's up axis above the horizontal. A car on its side or roof
			// with its wheels lifted does not count.
			if (!m_carControl.carWheelFL.m_onGround
			&& !m_carControl.carWheelFR.m_onGround
			&& !m_carControl.carWheelBL.m_onGround
			&& !m_carControl.carWheelBR.m_onGround
			&& checkUp > 0) {			
				
				//記錄成就完成, UIAchievementResult會監聽成就的完成
				AchievementDetectRecord.RecordAchievement(AchievementDetectType.FristStayAir);
				
				//回收
				thisControl.recycle(this);
			}                                             
		}
	}
	#endregion
}
