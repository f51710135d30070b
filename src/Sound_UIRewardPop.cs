/*
 * In Start, takes the SpecialEffectPop on the same GameObject, which must exist, and plays the
 * reward-pop sound each time it raises OnStartPop.
 */
using UnityEngine;

public class Sound_UIRewardPop : MonoBehaviour
{
	private SpecialEffectPop specialEffectPop;

	private void Start ()
	{
		specialEffectPop = gameObject.GetComponent<SpecialEffectPop> ();
		specialEffectPop.OnStartPop += OnStartPop;
	}

	void OnStartPop (GameObject gameObject)
	{
		if (null != PlaySoundControl.Instance) {
			PlaySoundControl.Instance.Play (SoundType.UI_RewardPop);
		}
	}
}
