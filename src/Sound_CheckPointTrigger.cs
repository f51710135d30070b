/*
 * Plays the checkpoint sound whenever a collider on the player-car layer enters this trigger.
 */
using UnityEngine;

public class Sound_CheckPointTrigger : MonoBehaviour
{

	private void OnTriggerEnter (Collider other)
	{
		if (LayerManage.PlayerCar == other.gameObject.layer) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_CheckPoint);
			}
		}
	}
}
