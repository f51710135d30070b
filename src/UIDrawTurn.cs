/*
 * In Awake, subscribes to the SpecialEffectLuckDrawTurn on the same GameObject and plays the
 * draw-turn sound each time it raises OnDrawTurn.
 */
using UnityEngine;

public class UIDrawTurn : MonoBehaviour
{
	SpecialEffectLuckDrawTurn luckDrawTurn;
	
	private void Awake ()
	{
		luckDrawTurn = gameObject.GetComponent<SpecialEffectLuckDrawTurn> ();
		luckDrawTurn.OnDrawTurn += OnDrawTurn;
	}

	private void OnDrawTurn ()
	{
		if (null != PlaySoundControl.Instance) {
			PlaySoundControl.Instance.Play (SoundType.UI_DrawTurn);
		}
	}
}
