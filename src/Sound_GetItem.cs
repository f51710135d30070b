/*
 * Plays the pickup sound the first time the player car enters after each enable. While the
 * treasure box is full, an entry is ignored without setting the flag.
 */
using UnityEngine;

public class Sound_GetItem : MonoBehaviour
{
	bool isHited;
	
	private void OnEnable ()
	{
		isHited = false;
	}
	
	private void OnTriggerEnter (Collider other)
	{
		if (TreasureBoxManage.IsFullMyreasureBox () || isHited) {
			return;
		}
		if (other.gameObject.layer == LayerMask.NameToLayer ("PlayerCar")) {
			isHited = true;
			
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_GetItem);
			}
		}
	}
}
