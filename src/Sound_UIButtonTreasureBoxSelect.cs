/*
 * When OnPress reports true, plays the button sound only if the 1-based treasureBoxIndex slot (1
 * reads element 0) holds a box whose grade is not None.
 */
using UnityEngine;

public class Sound_UIButtonTreasureBoxSelect : MonoBehaviour
{
	public int treasureBoxIndex = 1;

	void OnPress (bool press)
	{
		if (press && TreasureBoxManage.m_treasureBoxs [treasureBoxIndex - 1].grade != TreasureBoxGrade.None) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_Button);
			}
		}
	}
}
