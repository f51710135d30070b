/*
 * Plays the inspector-chosen soundType each time OnPress reports true for this element.
 */
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
	public SoundType soundType = SoundType.UI_Button;

	void OnPress (bool press)
	{
		if (press) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (soundType);
			}
		}
	}
}
