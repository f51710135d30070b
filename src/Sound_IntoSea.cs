/*
 * Plays the into-sea sound whenever a collider on the layer named PlayerCar enters this trigger.
 */
using UnityEngine;

public class Sound_IntoSea : MonoBehaviour
{
	private void OnTriggerEnter (Collider other)
	{
		if (LayerMask.NameToLayer ("PlayerCar") == other.gameObject.layer) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_IntoSea);
			}
		}
	}
}
