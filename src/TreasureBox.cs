/*
 * Collects a treasure box when an object on the PlayerCar layer enters its trigger. If the
 * player's box store is full it shows a tip and stays. Otherwise it hides itself, passes itself to
 * m_Control.recycle and records its grade, position and group.
 */
using UnityEngine;
/// <summary>
/// 宝箱.
/// </summary>
public class TreasureBox : MonoBehaviour {
	public int pointID;
	public TreasureBoxControl m_Control;
	//宝箱级别
	public int group = 1;
	public TreasureBoxGrade treasureBoxGrade;
	//碰撞标志
	private bool isHited;

	private void OnTriggerEnter(Collider other)
	{
		// Once a pickup has happened, later trigger events return here at once.
		if (isHited) {	
			return;	
		}
		
		if (TreasureBoxManage.IsFullMyreasureBox () && other.gameObject.layer == LayerMask.NameToLayer ("PlayerCar")) {
			Singleton<UIEffect>.Instance.uiEffectTip.Play(UIEffectTip.TipType.TreasureBox);
			return;
		}

		if (other.gameObject.layer == LayerMask.NameToLayer ("PlayerCar")) {
			isHited = true;
			gameObject.SetActive(false);
			if (null != m_Control) {
				m_Control.recycle (this);
			}
			TreasureBoxManage.AddMyTreasureBox(treasureBoxGrade,transform.position,group);
		}
	}
}
