/*
 * Drives ambient scene audio for the current scene type while sound is enabled. Start registers
 * for crashes and sound-state changes, then runs the state handler once, which starts or stops a
 * per-scene coroutine by name. In the city, one source follows the fountain effect's current
 * position every frame, and a second stays at the last hit hydrant for 15 seconds; a hydrant crash
 * also fires a one-off spray through PlaySoundControl. In the seaport, random calls play every 15
 * to 30 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sound_Scene : MonoBehaviour
{
	AudioSource sound_Fountain;
	AudioSource sound_FireHydrant;
	Vector3 fireHydrantPosition;

	SceneType sceneType = SceneType.City;
	float timeSoundFireHydrant = float.MaxValue;	// seconds since a hydrant was hit
	public float minIntervalTime = 15f;
	public float maxIntervalTime = 30f;

	private void Start ()
	{
		sceneType = GlobalData.SceneType;
		CrashDetect.RegisterCrashListener (OnCrashFireHydrant);
		GameData.OnChangeSoundState += OnChangeSoundState;
		OnChangeSoundState ();
	}

	private void OnDestroy ()
	{
		CrashDetect.UnRegisterCrashListener (OnCrashFireHydrant);
		GameData.OnChangeSoundState -= OnChangeSoundState;
	}

	void OnChangeSoundState ()
	{
		if (GameData.GetSoundState ()) {
			switch (sceneType) {
			case SceneType.City:
				// Started by string so that StopCoroutine with the same name can end it; turning
				// sound back on restarts it and reuses any sources already created.
				StartCoroutine ("PlayCitySound");
				break;
			case SceneType.Seaport:
				StartCoroutine ("PlaySeaportSound");
				break;
			}
		} else {
			switch (sceneType) {
			case SceneType.City:
				StopCoroutine ("PlayCitySound");
				if (null != sound_Fountain && sound_Fountain.isPlaying) {
					sound_Fountain.Stop ();
				}
				if (null != sound_FireHydrant && sound_FireHydrant.isPlaying) {
					sound_FireHydrant.Stop ();
				}
				break;
			case SceneType.Seaport:
				StopCoroutine ("PlaySeaportSound");
				break;
			}
		}
	}

	void OnCrashFireHydrant (CrashType crashType, Vector3 position)
	{ 
		if (crashType == CrashType.FireHydrant) {
			// Resets the timer that PlayCitySound reads, restarting its 15-second window at this
			// position.
			timeSoundFireHydrant = 0;
			fireHydrantPosition = position;
			if (null != PlaySoundControl.Instance) {
				PlaySoundControl.Instance.PlayScene (SoundType.Scene_Spray, position);
			} 
		}
	}

	IEnumerator PlaySeaportSound ()
	{
		float time = 0;
		// The float overload picks an interval between the two limits, and the interval is redrawn
		// after each sound.
		float intervalTime = Random.Range (minIntervalTime, maxIntervalTime);
		while (true) {
			time += Time.deltaTime;
			if (time > intervalTime) {
				// The integer overload excludes 3, so only cases 0 to 2 occur.
				int randInt = Random.Range (0, 3);
				switch (randInt) {
				case 0:
					if (null != PlaySoundControl.Instance) {
						PlaySoundControl.Instance.Play (SoundType.UI_Seagull);
					}
					break;
				case 1:
					if (null != PlaySoundControl.Instance) {
						PlaySoundControl.Instance.Play (SoundType.UI_SteamWhistle_01);
					}
					break;
				case 2:
					if (null != PlaySoundControl.Instance) {
						PlaySoundControl.Instance.Play (SoundType.UI_SteamWhistle_02);
					}
					break;
				default:
					if (null != PlaySoundControl.Instance) {
						PlaySoundControl.Instance.Play (SoundType.UI_Seagull);
					}
					break;
				}

				time = 0;
				intervalTime = Random.Range (minIntervalTime, maxIntervalTime);
			}
			// Waits about one frame, so deltaTime accumulates frame by frame.
			yield return new WaitForSeconds (0);
		}
	}

	IEnumerator PlayCitySound ()
	{
		if (null == sound_Fountain) {
			sound_Fountain = CarAudio.NewAudioSource (transform, "Sound Fountain", 1.5f, 6, 1f, PlaySoundControl.Instance.clip_SceneSprayRe, true, true, false);
		}
		sound_Fountain.Play ();
		Transform tran_SoundFountain = sound_Fountain.transform;
		FountainEffectCortrol fountainEffectCortrol = Singleton<SenceEffectControl>.Instance.m_fountainEffectCortrol;

		if (null == sound_FireHydrant) {
			sound_FireHydrant = CarAudio.NewAudioSource (transform, "Sound FireHydrant", 1.5f, 6, 1f, PlaySoundControl.Instance.clip_SceneSprayRe, true, true, false);
		}
		Transform tran_SoundFireHydrant = sound_FireHydrant.transform;
		while (true) {
			// Starting from float.MaxValue, adding deltaTime leaves the value unchanged, so the
			// hydrant stays silent until a crash resets it.
			timeSoundFireHydrant += Time.deltaTime;
			tran_SoundFountain.position = fountainEffectCortrol.fountainEffectPositions [fountainEffectCortrol.currentIndex];
			// Example: after a crash at time 0, the sound plays through 15 seconds and stops on
			// the first frame past that.
			if (timeSoundFireHydrant <= 15f) {
				tran_SoundFireHydrant.position = fireHydrantPosition;
				if (!sound_FireHydrant.isPlaying) {
					sound_FireHydrant.Play ();
				}
			} else {
				if (sound_FireHydrant.isPlaying) {
					sound_FireHydrant.Stop ();
				} 
			}

			yield return 0;
		}
	}
}
