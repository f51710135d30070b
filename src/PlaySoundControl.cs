/*
 * Plays short sound effects by SoundType through a persistent singleton. UI sounds go through Play
 * and positional scene sounds through PlayScene, each using its own map and only while GameData's
 * sound state is on. The maps are filled in Start, so calls made before then find nothing and stay
 * silent. Sound_Scene also reads clip_SceneSprayRe to build its own sources.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundControl : SingletonDontDestroy<PlaySoundControl>
{
	#region AudioSource
	[Header ("AudioSource")]
	public AudioSource sound_UIButton;
	public AudioSource sound_UIBack;
	public AudioSource sound_UIPurchase;
	public AudioSource sound_UITag;
	public AudioSource sound_UICarSystemOff_On;
	public AudioSource sound_UIRepair;
	public AudioSource sound_UIRewardPop;
	public AudioSource sound_UIDrawTurn;
	public AudioSource sound_UIFail;
	public AudioSource sound_UISuccess;
	public AudioSource sound_UICheckPoint;
	public AudioSource sound_UIGetItem;
	public AudioSource sound_UIIntoSea;
	public AudioSource sound_UISeagull;
	public AudioSource sound_UISteamWhistle_01;
	public AudioSource sound_UISteamWhistle_02;

	public AudioSource sound_SceneSpray;
	#endregion


	#region AudioClip
	[Header ("AudioClip")]
	public AudioClip clip_SceneSprayRe;
	#endregion


	#region 内部参数
	/// <summary>
	/// Each key is added once in Start; adding the same SoundType twice would throw there.
	/// </summary>
	Dictionary<SoundType, AudioSource> map_UISound = new Dictionary<SoundType, AudioSource> ();
	Dictionary<SoundType, AudioSource> map_SceneSound = new Dictionary<SoundType, AudioSource> ();
	#endregion


	private void Start ()
	{
		map_UISound.Add (SoundType.UI_Button, sound_UIButton);
		map_UISound.Add (SoundType.UI_Back, sound_UIBack);
		map_UISound.Add (SoundType.UI_Purchase, sound_UIPurchase);
		map_UISound.Add (SoundType.UI_Tag, sound_UITag);
		map_UISound.Add (SoundType.UI_CarSystemOff_On, sound_UICarSystemOff_On);
		map_UISound.Add (SoundType.UI_Repair, sound_UIRepair);
		map_UISound.Add (SoundType.UI_RewardPop, sound_UIRewardPop);
		map_UISound.Add (SoundType.UI_DrawTurn, sound_UIDrawTurn);
		map_UISound.Add (SoundType.UI_Fail, sound_UIFail);
		map_UISound.Add (SoundType.UI_Success, sound_UISuccess);
		map_UISound.Add (SoundType.UI_CheckPoint, sound_UICheckPoint);
		map_UISound.Add (SoundType.UI_GetItem, sound_UIGetItem);
		map_UISound.Add (SoundType.UI_IntoSea, sound_UIIntoSea);
		map_UISound.Add (SoundType.UI_Seagull, sound_UISeagull);
		map_UISound.Add (SoundType.UI_SteamWhistle_01, sound_UISteamWhistle_01);
		map_UISound.Add (SoundType.UI_SteamWhistle_02, sound_UISteamWhistle_02);
		
		map_SceneSound.Add (SoundType.Scene_Spray, sound_SceneSpray);
	}

	/// <summary>
	/// Looks only in the UI map, so scene types such as Scene_Spray are silent here.
	/// </summary>
	public void Play (SoundType soundType)
	{
		AudioSource audioSource;
		if (GameData.GetSoundState () && map_UISound.TryGetValue (soundType, out audioSource)) {
			audioSource.Play ();
		}
	}

	/// <summary>
	/// A source that is already playing is neither moved nor restarted, so overlapping calls keep
	/// the first position until it finishes.
	/// </summary>
	public void PlayScene (SoundType soundType, Vector3 positon, AudioClip audioClip = null)
	{
		AudioSource audioSource;
		if (GameData.GetSoundState () && map_SceneSound.TryGetValue (soundType, out audioSource)) {
			if (!audioSource.isPlaying) {
				audioSource.transform.position = positon;
				audioSource.Play ();
			}
		}
	}
}
