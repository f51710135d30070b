/*
 * When OnPress reports true, plays the button sound only if the AchievementSingle found on this
 * object or a parent is in the Unreceived state; without one, it stays silent.
 */
using UnityEngine;

public class UIButtonAchievement : MonoBehaviour
{
	AchievementSingle achievementSingle;
	
	private void Awake ()
	{
		achievementSingle = gameObject.GetComponentInParent<AchievementSingle> ();
	}

	private void OnPress (bool press)
	{
		if (press && null != achievementSingle && achievementSingle.achevementState == AchievementState.Unreceived) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_Button);
			}
		}
	}
}
