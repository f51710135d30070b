/*
 * Plays the button sound when OnPress reports true, but only while
 * TreasureBoxManage.IsCurrentTreasureBoxState is true.
 */
using UnityEngine;

public class UIButtonTreasureBoxOpen : MonoBehaviour
{
	void OnPress (bool press)
	{
		if (press && TreasureBoxManage.IsCurrentTreasureBoxState) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_Button);
			}
		}
	}
}
