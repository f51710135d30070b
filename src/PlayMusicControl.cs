/*
 * Keeps one background track selected across scenes. Play stops the previous source and selects a
 * new one from the map, and the music-state event pauses or resumes whichever source is selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayMusicControl : SingletonDontDestroy<PlayMusicControl>
{
	#region AudioSource
	public AudioSource musicScene;
	public AudioSource musicUI;
	#endregion


	#region 内部参数
	private AudioSource musicCurrent;
	Dictionary<MusicType, AudioSource> map_Music = new Dictionary<MusicType, AudioSource> ();
	#endregion


	protected override void InitAwake ()
	{
		GameData.OnChangeMusicState += OnChangeMusicState;

		map_Music.Add (MusicType.MusicUI, musicUI);
		map_Music.Add (MusicType.MusicScene, musicScene);
	}

	private void OnDestroy ()
	{
		GameData.OnChangeMusicState -= OnChangeMusicState;
	}

	public void Play (MusicType musicType)
	{
		if (null != musicCurrent) {
			musicCurrent.Stop ();
		}
		
		// TryGetValue assigns musicCurrent even when music is off, so turning music on later
		// starts this track; an unmapped type sets it to null.
		if (map_Music.TryGetValue (musicType, out musicCurrent) && GameData.GetMusicState () && !musicCurrent.isPlaying) {
			musicCurrent.Play ();
		}
	}

	private void OnChangeMusicState ()
	{
		if (GameData.GetMusicState ()) {
			if (null != musicCurrent && !musicCurrent.isPlaying) {
				musicCurrent.Play ();
			}
		} else {
			if (null != musicCurrent && musicCurrent.isPlaying) {
				musicCurrent.Pause ();
			}
		}
	}
}
