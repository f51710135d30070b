/*
 * Detects a first drift. Each frame that the current car's CarVisualShow reports a positive
 * totalSkidValue adds to the skid time. Once skidding has lasted minDriftTime without a break, the
 * FirstDrift detect achievement is recorded and the checker is recycled.
 */
using UnityEngine;

/// <summary>
/// 初次飄移
/// 觸發條件 : 輪胎出現摩擦
/// </summary>
public class Ach_FristDrift : AchievementCheck
{
	#region 遊戲元素
	public CarControl m_carControl;
    public CarVisualShow m_carVisualShow;
	#endregion
	
	#region 實現參數
    private float time;
    public float minDriftTime = 0.5f;
	#endregion
	
	#region 實現初始化, 每次加載場景時調用
	public override void InitCheck()
	{        
		if (Singleton<GameControl>.Instance) {
			m_carControl = Singleton<GameControl>.Instance.currentCarControl;
            m_carVisualShow = m_carControl.gameObject.GetComponent<CarVisualShow>();
		}
	}
	#endregion
	
	#region 實現update
    private void Update()
    {

        if (null != m_carVisualShow)
        {
            if ( PublicTools.IsFloatGreaterZero(m_carVisualShow.totalSkidValue) )
            {
                // Skidding must be continuous, because any frame without skid resets the counter
                // below. At 60 fps and the default 0.5, that means about 30 skidding frames in a
                // row.
                time += Time.deltaTime;
            }
            else
            {
                time = 0;
            }
            
            if ( time >= minDriftTime )                
            {
                //記錄成就完成, UIAchievementResult會監聽成就的完成
                AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstDrift);

                thisControl.recycle(this);
            }
        }
    }
	#endregion
}
