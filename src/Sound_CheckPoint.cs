/*
 * Plays the checkpoint sound when an object tagged PlayerPathPoint enters this trigger during a
 * trial, skipping the trial's first path point so that point stays silent.
 */
using UnityEngine;

public class Sound_CheckPoint : MonoBehaviour
{
	private void OnTriggerEnter (Collider other)
	{
		if (other.transform.gameObject.CompareTag ("PlayerPathPoint") && null != SmallGameControl.GetCurrentTrialPlayerPathPionts () && !object.ReferenceEquals (SmallGameControl.GetCurrentTrialPlayerPathPionts ().list_Points [0].gameObject, other.gameObject)) {
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.Play (SoundType.UI_CheckPoint);
			}
		}
	}
}
