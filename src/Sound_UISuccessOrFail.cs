/*
 * Each time the object is enabled, plays success or fail according to the current small game's
 * evaluation.
 */
using UnityEngine;

public class Sound_UISuccessOrFail : MonoBehaviour
{
	void OnEnable ()
	{
		if (SmallGameControl.EvaluateCurrentSmallGame ()) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_Success);
			}
		} else {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_Fail);
			}
		}
	}
}
