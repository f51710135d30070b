/*
 * On Start, asks the persistent music controller to switch to this object's musicType, and does
 * nothing if no controller exists.
 */
using UnityEngine;

public class MusicSetUp : MonoBehaviour
{
	public MusicType musicType = MusicType.MusicUI;

	private void Start ()
	{
		if (null != PlayMusicControl.Instance) {
			PlayMusicControl.Instance.Play (musicType);
		}
	}
}
