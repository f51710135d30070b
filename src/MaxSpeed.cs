/*
 * Each frame converts the current car's rigidbody speed from metres per second to km/h and offers
 * it to SetMaxSpeed, which keeps the best.
 */
using UnityEngine;

/// <summary>
/// 成就記錄 達到多少最大速度
/// </summary>
public class MaxSpeed : AchievementCheck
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
	
	#region 記錄最大速度
	/// <summary>
	/// 記錄最大速度
	/// </summary>
	private void Update()
	{
		if (null != m_carControl) {
			float carSpeed = m_carControl.rigidbody.velocity.magnitude * 3.6f;
			// Speeds of 100 or less are never offered; for example, 27 m/s is 97.2 and is skipped.
			if (carSpeed > 100) {
				AchievementStatisicsRecord.SetMaxSpeed(carSpeed);
			}
		}
	}
	#endregion
}
