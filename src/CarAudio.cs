/*
 * Drives the player car's sounds from its physics and input. Start builds looping engine, drift
 * and brake sources and one-shot exhaust and gear sources under one child object. Each Update,
 * while sound is on, sets brake volume, gear-shift and exhaust cues, engine pitch and volume from
 * front-wheel RPM and throttle, and drift volume from skid data. A coroutine starts the engine, a
 * GameData event tracks the sound setting, and crash sounds come from collisions passed to
 * MyOnCollisionEnter.
 */
using UnityEngine;
using System.Collections;

public class CarAudio : MonoBehaviour {

	private Transform 		AllAudioSource;
	
	private AudioSource		engineSoundOn;
	private AudioSource		engineSoundOff;
	private AudioSource		engineSoundIdle;
	private AudioSource		enigne_TurnOnSound;
	private AudioSource		gearShiftSound;
	private AudioSource		exhaust_fireSound;
	private AudioSource		brakeSound;
	private AudioSource		driftSound;
	private AudioSource		crashSound;
	private AudioClip		crashBoxClip;
	private	AudioClip		crashTreeClip;
	private	AudioClip		crashMentalClip;
	
	/// <summary>
	/// engineRunning lets the engine loops play; engineStarting blocks further start or stop
	/// requests while StartEngine runs.
	/// </summary>
	private bool 	engineRunning;
	private bool 	engineStarting;

	[Range(0.25f, 1.0f)]
	public  float 	minEngineSoundPitch = 0.75f;
	[Range(1.25f, 2.0f)]
	public  float 	maxEngineSoundPitch = 1.75f;
	[Range(0.0f, 1.0f)]
	public  float 	minEngineSoundVolume = 0.05f;
	[Range(0.0f, 1.0f)]
	public  float 	maxEngineSoundVolume = 0.85f;
	[Range(0.75f, 2.0f)]
	public  float 	engineInertia = 1.0f;
	/// <summary>
	/// Either 0 or 1; it multiplies the raw RPM, so 0 pulls the computed RPM down to zero.
	/// </summary>
	private float		fuelInput = 0;
	public	float		maxEngineRPM = 7000f;
	public	float		minEngineRPM = 1000f;
	
	private float 		rawEngineRPM = 0;
	private float 		engineRPM = 0;
	private float[] 	GearEngine = new float[7] {1.0f, 0.8f, 0.7f, 0.6f, 0.5f, 0.4f, 0.3f};
	
	private WheelCollider	wheelColliderFL;
	private WheelCollider	wheelColliderFR;
	
	private CarWheel carWheelBL;
	private CarWheel carWheelBR;
	
	private Rigidbody		m_rigidBoby;
	private CarControl		m_carControl;
	private CarVisualShow	m_carVisualShow;
	private CarGearDetect	m_carGearDetect;
	private CarExhaust		m_carExhaust;

	// Brake

	[Header ("Brake")]
	public	float			maxBrakeSoundVolume = 0.1f;
	
	// Gear And Exhaust

	[Header ("Gear And Exhaust")]
	private int				lastGear = -1;
	/// <summary>
	/// Counts gear changes into a positive gear; the shift sound plays on every second one.
	/// </summary>
	private int				gearRate = 0;
	
	// Crash

	[Header ("Crash")]
	private	float			minCrashForce = 5;
	/// <summary>
	/// Impacts at a relative speed of 5 or below get the quietest, lowest crash sound, and those at
	/// 80 or above the loudest, highest one; speeds in between scale linearly.
	/// </summary>
	private	float			maxCrashForce = 80;
	[Range(0.0f, 1.0f)]
	private	float			minCrashVolume = 0.3f;
	
	/// <summary>
	/// Mirrors GameData's sound setting; while false, Update and MyOnCollisionEnter start nothing
	/// new.
	/// </summary>
	public bool		soundState = true;
	
	void  Start (){

		// OnDestroy removes this handler with a new delegate for the same method, which delegate
		// equality matches.
		soundState = GameData.GetSoundState ();
		GameData.OnChangeSoundState += new GameData.VoidDelegate(OnChangeSoundState);

		m_rigidBoby = gameObject.GetComponent<Rigidbody> ();
		m_carControl = gameObject.GetComponent<CarControl> ();
		m_carVisualShow = gameObject.GetComponent<CarVisualShow> ();
		m_carGearDetect = gameObject.GetComponent<CarGearDetect> ();
		m_carExhaust = gameObject.GetComponentInChildren<CarExhaust> ();
		CarSetting tempCarSetting = gameObject.GetComponent<CarSetting> ();

		carWheelBL = m_carControl.carWheelBL;
		carWheelBR = m_carControl.carWheelBR;
		wheelColliderFL = m_carControl.carWheelFL.getWheelCollider();
		wheelColliderFR = m_carControl.carWheelFR.getWheelCollider();

		// Every source is a child of this one object at the car's origin, so all of them move with
		// the car.
		if(null == AllAudioSource)
		{
			AllAudioSource = new GameObject().transform;
			AllAudioSource.gameObject.name = "AllAudioSource";
			AllAudioSource.transform.SetParent(transform);
			AllAudioSource.transform.localPosition = Vector3.zero;
		}
		
		// Engine clips depend on the stabilizer mode. The three engine sources start looping at
		// once at volume 0, and ApplyEngineSound raises their volumes.
		switch(tempCarSetting.stabilizerMode)
		{
		case CarSetting.CarStabilizerMode.Normal:
			engineSoundOn = CarAudio.NewAudioSource (AllAudioSource, 
			                                         "Engine Sound On AudioSource", 4f, 100f, 0f, 
			                                         SingletonDontDestroy<CarCommonSetting>.Instance.EngineOn_Comfort, 
			                                         true, true, false);
			engineSoundOff = CarAudio.NewAudioSource (AllAudioSource, 
			                                          "Engine Sound Off AudioSource", 4f, 100f, 0f, 
			                                          SingletonDontDestroy<CarCommonSetting>.Instance.EngineOff_Comfort, 
			                                          true, true, false);
			engineSoundIdle = CarAudio.NewAudioSource (AllAudioSource, 
			                                           "Engine Sound Idle AudioSource", 4f, 100f, 0f, 
			                                           SingletonDontDestroy<CarCommonSetting>.Instance.EngineIdle_Comfort, 
			                                           true, true, false);
			break;
		case CarSetting.CarStabilizerMode.Comfort:
			engineSoundOn = CarAudio.NewAudioSource (AllAudioSource, 
			                                         "Engine Sound On AudioSource", 4f, 100f, 0f, 
			                                         SingletonDontDestroy<CarCommonSetting>.Instance.EngineOn_Comfort, 
			                                         true, true, false);
			engineSoundOff = CarAudio.NewAudioSource (AllAudioSource, 
			                                          "Engine Sound Off AudioSource", 4f, 100f, 0f, 
			                                          SingletonDontDestroy<CarCommonSetting>.Instance.EngineOff_Comfort, 
			                                          true, true, false);
			engineSoundIdle = CarAudio.NewAudioSource (AllAudioSource, 
			                                           "Engine Sound Idle AudioSource", 4f, 100f, 0f, 
			                                           SingletonDontDestroy<CarCommonSetting>.Instance.EngineIdle_Comfort, 
			                                           true, true, false);
			break;
		case CarSetting.CarStabilizerMode.Offroad:
			engineSoundOn = CarAudio.NewAudioSource (AllAudioSource, 
			                                         "Engine Sound On AudioSource", 4f, 100f, 0f, 
			                                         SingletonDontDestroy<CarCommonSetting>.Instance.EngineOn_Offroad, 
			                                         true, true, false);
			engineSoundOff = CarAudio.NewAudioSource (AllAudioSource, 
			                                          "Engine Sound Off AudioSource", 4f, 100f, 0f, 
			                                          SingletonDontDestroy<CarCommonSetting>.Instance.EngineOff_Offroad, 
			                                          true, true, false);
			engineSoundIdle = CarAudio.NewAudioSource (AllAudioSource, 
			                                           "Engine Sound Idle AudioSource", 4f, 100f, 0f, 
			                                           SingletonDontDestroy<CarCommonSetting>.Instance.EngineIdle_Offroad, 
			                                           true, true, false);
			break;
		case CarSetting.CarStabilizerMode.Sport:
			engineSoundOn = CarAudio.NewAudioSource (AllAudioSource, 
			                                         "Engine Sound On AudioSource", 4f, 100f, 0f, 
			                                         SingletonDontDestroy<CarCommonSetting>.Instance.EngineOn_Sport, 
			                                         true, true, false);
			engineSoundOff = CarAudio.NewAudioSource (AllAudioSource, 
			                                          "Engine Sound Off AudioSource", 4f, 100f, 0f, 
			                                          SingletonDontDestroy<CarCommonSetting>.Instance.EngineOff_Sport, 
			                                          true, true, false);
			engineSoundIdle = CarAudio.NewAudioSource (AllAudioSource, 
			                                           "Engine Sound Idle AudioSource", 4f, 100f, 0f, 
			                                           SingletonDontDestroy<CarCommonSetting>.Instance.EngineIdle_Sport, 
			                                           true, true, false);
			break;
		}

		// Drift and brake loop from the start at volume 0 and are only faded in and out; exhaust
		// and gear shift are one-shots played on demand.
		driftSound = CarAudio.NewAudioSource (AllAudioSource, 
		                                      "Wheel Drift Sound AudioSource", 6f, 100f, 0f, 
		                                      SingletonDontDestroy<CarCommonSetting>.Instance.Drift, 
		                                      true, true, false);
		brakeSound = CarAudio.NewAudioSource (AllAudioSource, 
		                                      "Brake Sound AudioSource", 1f, 10f, 0f, 
		                                      SingletonDontDestroy<CarCommonSetting>.Instance.Brake, 
		                                      true, true, false);
		exhaust_fireSound = CarAudio.NewAudioSource (AllAudioSource, 
		                                             "Exhaust Fire AudioSource", 5f, 10f, 0.2f, 
		                                             SingletonDontDestroy<CarCommonSetting>.Instance.Exhaust_fire, 
		                                             false, false, false);
		gearShiftSound = CarAudio.NewAudioSource (AllAudioSource, 
		                                          "Gear Shift AudioSource", 5f, 10f, 1f, 
		                                          SingletonDontDestroy<CarCommonSetting>.Instance.GearShift, 
		                                          false, false, false);
		crashBoxClip = SingletonDontDestroy<CarCommonSetting>.Instance.CrashBox;
		crashTreeClip = SingletonDontDestroy<CarCommonSetting>.Instance.CrashTree;
		crashMentalClip = SingletonDontDestroy<CarCommonSetting>.Instance.CrashMental;

		// With sound on, the engine goes through the start sequence. With sound off, it is marked
		// running, with full fuel, without that sequence, so when sound comes back ApplyEngineSound
		// starts the loops directly.
		if(soundState)
		{
			KillOrStartEngine();
		}
		else
		{
			engineRunning = true;
			fuelInput = 1f;
		}
	}

	public void KillOrStartEngine()
	{
		// A running engine that is not mid-start is stopped and a stopped one is started; while a
		// start is in progress the call does nothing.
		if(engineRunning && !engineStarting)
		{
			engineRunning = false;
			fuelInput = 0;
		}else if(!engineStarting)
		{
			StartCoroutine("StartEngine");
		}
	}
	
	public IEnumerator StartEngine()
	{
		// Sequence: a start clip that removes itself after its length, then 2 seconds later the
		// engine runs with full fuel, then 1 more second before toggling is accepted again.
		engineRunning = false;
		engineStarting = true;
		
		enigne_TurnOnSound = CarAudio.NewAudioSource (AllAudioSource, 
		                                              "Engine Start AudioSource", 5f, 10f, 1f, 
		                                              SingletonDontDestroy<CarCommonSetting>.Instance.Engine_TurnOn, 
		                                              false, true, true);
		if(enigne_TurnOnSound.isPlaying)
			enigne_TurnOnSound.Play ();

		yield return new WaitForSeconds(2.0f);
		engineRunning = true;
		fuelInput = 1f;
		
		yield return new WaitForSeconds(1.0f);
		engineStarting = false;
	}
	
	void OnDestroy()
	{
		GameData.OnChangeSoundState -= new GameData.VoidDelegate(OnChangeSoundState);
	}

	/// <summary>
	/// Skipped entirely while sound is off, so RPM smoothing and fades freeze until it returns.
	/// </summary>
	void Update (){
		if(soundState)
		{
			ApplySystemSounds ();
			ApplyEngineSound (m_carControl.inputMotorTorque);
			ApplyDriftSound ();
		}
	}
	
	/// <summary>
	/// Raw RPM moves toward the mean of the front wheels' rpm by at most engineInertia × 100 per
	/// frame and is clamped to 0..maxEngineRPM × 1.1 (7700 by default). With inertia 1, going from
	/// 0 to 3000 takes 30 frames, and reversing wheels give 0.
	/// </summary>
	private void ApplyEngineSound (float input){

		// Engine RPMs
		rawEngineRPM = Mathf.Clamp (Mathf.MoveTowards (rawEngineRPM, (wheelColliderFL.rpm + wheelColliderFR.rpm) * 0.5f , engineInertia * 100f), 0, maxEngineRPM * 1.1f);
		// With fuelInput 0 the raw value is zeroed every frame, so a stopped engine winds down.
		rawEngineRPM *= fuelInput;
		// Smoothing speeds up with RPM: at a fixed step of 0.02 the blend factor is 0.1 near idle
		// and 1.0 at maxEngineRPM, where engineRPM follows the raw value at once.
		engineRPM = Mathf.Lerp (engineRPM, rawEngineRPM, Mathf.Lerp (Time.fixedDeltaTime * 5f, Time.fixedDeltaTime * 50f, rawEngineRPM / maxEngineRPM));

		// Stopping: pitches fall quickly toward 0. Once all three are at or below 0.1, the loops
		// stop and the volume updates below are skipped.
		if(!engineRunning)
		{
			engineSoundOn.pitch = Mathf.Lerp (engineSoundOn.pitch, 0, Time.deltaTime * 50);
			engineSoundOff.pitch = Mathf.Lerp (engineSoundOff.pitch, 0, Time.deltaTime * 50);
			engineSoundIdle.pitch = Mathf.Lerp (engineSoundIdle.pitch, 0, Time.deltaTime * 50);
			
			if(engineSoundOn.pitch <= 0.1f && engineSoundOff.pitch <= 0.1f && engineSoundIdle.pitch <= 0.1f)
			{
				engineSoundOn.Stop();
				engineSoundOff.Stop();
				engineSoundIdle.Stop();
				return;
			}
		}else
		{
			// Running: any loop that was stopped is restarted, including after sound was turned
			// off and back on.
			if(!(engineSoundOn.isPlaying))
				engineSoundOn.Play();

			if(!(engineSoundOff.isPlaying))
				engineSoundOff.Play();

			if(!(engineSoundIdle.isPlaying))
				engineSoundIdle.Play();
		}

		// Engine Sounds
		if(engineSoundOn)
		{
			// On-volume eases toward the throttle input; off-volume takes what is left after
			// throttle and idle, so the layers roughly add up to one.
			engineSoundOn.volume = Mathf.Lerp (engineSoundOn.volume, input, Time.deltaTime * 2f);
			// The pitch target peaks at 4000 RPM because Mathf.Lerp clamps its factor: 2000 RPM
			// gives 0.75 + 0.5 × 1.0 = 1.25 with the default limits.
			engineSoundOn.pitch = Mathf.Lerp (engineSoundOn.pitch, 
			                                 Mathf.Lerp (minEngineSoundPitch, maxEngineSoundPitch, engineRPM/4000f), 
			                                 Time.deltaTime * 50f);
		}

		if(engineSoundOff)
		{
			engineSoundOff.volume = Mathf.Lerp (engineSoundOff.volume, 1f - input - engineSoundIdle.volume, Time.deltaTime * 10f);
			engineSoundOff.pitch = Mathf.Lerp (engineSoundOff.pitch, 
			                                  Mathf.Lerp (minEngineSoundPitch, maxEngineSoundPitch, engineRPM/4000f), 
			                                  Time.deltaTime * 50f);
		}

		if(engineSoundIdle)
		{
			// Idle volume is set directly, not eased: full at 0 RPM, zero at half of maxEngineRPM
			// (3500 by default), and 0.5 at 1750.
			engineSoundIdle.volume = Mathf.Lerp (1f, 0f, engineRPM / (maxEngineRPM / 2));
			engineSoundIdle.pitch = Mathf.Lerp (engineSoundIdle.pitch, 
			                                    Mathf.Lerp (minEngineSoundPitch, maxEngineSoundPitch, engineRPM/4000f), 
			                                    Time.deltaTime * 50f);
		}

	}

	/// <summary>
	/// While totalSkidValue counts as above zero and the car moves faster than 1 unit per second,
	/// volume eases toward detalValue clamped to 0..1, and pitch drops from 1 toward 0.8 as the
	/// sound gets louder. Otherwise the sound fades, and with no skid it stops below 0.05.
	/// </summary>
	private void	ApplyDriftSound()
	{
		if(PublicTools.IsFloatGreaterZero(m_carVisualShow.totalSkidValue))
		{
			if(!(driftSound.isPlaying))
				driftSound.Play ();
			
			if(m_rigidBoby.velocity.magnitude > 1.0f)
			{
				driftSound.volume = Mathf.Lerp (driftSound.volume, Mathf.Lerp (0,1, m_carVisualShow.detalValue), Time.deltaTime * 5f);
				driftSound.pitch = Mathf.Lerp (1,0.8f, driftSound.volume);
			}
			else
			{
				driftSound.volume = Mathf.Lerp (driftSound.volume, 0, Time.deltaTime * 5f);
			}
		}
		else
		{
			driftSound.volume = Mathf.Lerp (driftSound.volume, 0, Time.deltaTime * 5f);
			if(driftSound.volume <= 0.05f && driftSound.isPlaying)
				driftSound.Stop();
		}
	}
	
	private void ApplySystemSounds (){

		// Volume = maxBrakeSoundVolume × the share of maximum front brake torque × front-left rpm
		// / 50, each factor clamped to 0..1. At half torque and 25 rpm this is 0.1 × 0.5 × 0.5 =
		// 0.025; negative rpm gives silence.
		if(m_carControl.inputBrakeTorque > 0) {
			brakeSound.volume = Mathf.Lerp (0,
			                                maxBrakeSoundVolume, 
			                                Mathf.Clamp01 ((wheelColliderFL.brakeTorque + wheelColliderFR.brakeTorque) / (m_carControl.MaxBrakeTorque * 2)) * 
			                                Mathf.Lerp (0,1f, wheelColliderFL.rpm / 50f));
		}else{
			brakeSound.volume = 0;
		}
		
		// Only changes into a gear above 0 count, and the counter resets only when the sound
		// plays. Shifting 1→2 counts 1; 2→3 counts 2 and plays. If the clip is still playing, the
		// count keeps rising and the next change plays it.
		if(lastGear != m_carGearDetect.currentGearNum && m_carGearDetect.currentGearNum > 0)
		{
			gearRate++;
			if(!gearShiftSound.isPlaying && gearRate >= 2)
			{
				gearRate = 0;
				gearShiftSound.Play ();
			}
		}
		// Updated every frame so each change is counted only once.
		lastGear = m_carGearDetect.currentGearNum;

		// The flag is cleared after reading, so each request gives at most one exhaust pop.
		if(m_carExhaust.GetIsPlaySound())
		{
			if(!(exhaust_fireSound.isPlaying))
				exhaust_fireSound.Play ();

			m_carExhaust.SetIsPlaySound(false);
		}
	}

	void OnChangeSoundState()
	{
		soundState = GameData.GetSoundState ();
		// Only the engine loops are stopped; drift and brake keep playing at their current volumes
		// because Update no longer touches them.
		if(!soundState)
		{
			if(engineSoundOn.isPlaying)
				engineSoundOn.Stop();
			
			if(engineSoundOff.isPlaying)
				engineSoundOff.Stop();
			
			if(engineSoundIdle.isPlaying)
				engineSoundIdle.Stop();
		}
	}

	/// <summary>
	/// Handles collisions forwarded by other code. The clip depends on the other object's layer,
	/// and every layer other than Box and Tree uses crashMentalClip.
	/// </summary>
	public void MyOnCollisionEnter (Collision collision){
		if(!soundState)
			return;

		// The main crash source is made on the first hit, with no clip and not playing.
		if(null == crashSound)
		{
			crashSound = CarAudio.NewAudioSource (AllAudioSource, 
			                                         "Crash AudioSource", 
			                                         5f, 
			                                         20f, 
			                                         1f, 
			                                         null, 
			                                         false, 
			                                         true, 
			                                         false);
		}
		
		AudioClip audioClip;
		
		if(collision.gameObject.layer == LayerManage.Box)
			audioClip = crashBoxClip;
		else if(collision.gameObject.layer == LayerManage.Tree)
			audioClip = crashTreeClip;
		else
			audioClip = crashMentalClip;

		if(!(crashSound.isPlaying))
		{
			crashSound.clip = audioClip;
			// Relative speed sets volume in 0.3..1 and pitch in 0.8..1.2. At 42.5, halfway between
			// 5 and 80, volume is 0.3 + 0.5 × 0.7 = 0.65 and pitch is 1.0.
			crashSound.volume = minCrashVolume + Mathf.InverseLerp (minCrashForce, maxCrashForce, 
			                                                        collision.relativeVelocity.magnitude) * 
				(1f - minCrashVolume);
			crashSound.pitch = 0.8f + Mathf.InverseLerp (minCrashForce, maxCrashForce, collision.relativeVelocity.magnitude) * 0.4f;
			crashSound.Play ();
		}
		else
		{
			// If the main source is busy, a separate one-shot source is made so crashes can
			// overlap; it plays on creation and destroys itself after the clip length.
			float volume = minCrashVolume + Mathf.InverseLerp (minCrashForce, maxCrashForce, 
			                                                        collision.relativeVelocity.magnitude) * 
				(1f - minCrashVolume);
			
			AudioSource tempAudioSource = CarAudio.NewAudioSource (AllAudioSource, 
			                                                       "Crash AudioSource", 
			                                                       5f, 
			                                                       20f, 
			                                                       volume, 
			                                                       audioClip, 
			                                                       false, 
			                                                       true, 
			                                                       true);
			tempAudioSource.pitch = 0.8f + Mathf.InverseLerp (minCrashForce, maxCrashForce, collision.relativeVelocity.magnitude) * 0.4f;
			// The source already plays from creation, so this check avoids restarting it.
			if(!(tempAudioSource.isPlaying))
				tempAudioSource.Play ();
		}
	}
	
	/// <summary>
	/// Builds a child GameObject holding one AudioSource at the parent's local origin and returns
	/// that source. playNow also sets playOnAwake; destroyAfterFinished removes the object after
	/// the clip's length, or without delay when there is no clip.
	/// </summary>
	public static AudioSource NewAudioSource (Transform AllAudioSource, 
	                                          string audioName, 
	                                          float minDistance, 
	                                          float maxDistance, 
	                                          float volume, 
	                                          AudioClip audioClip, 
	                                          bool loop, 
	                                          bool playNow, 
	                                          bool destroyAfterFinished){
		
		GameObject audioSource = new GameObject(audioName);
		audioSource.transform.parent = AllAudioSource.transform;
		audioSource.transform.localEulerAngles = Vector3.zero;
		audioSource.transform.localPosition = Vector3.zero;
		
		audioSource.AddComponent(typeof(AudioSource));
		// Priority 1 is near the top of Unity's 0–256 scale, where lower values win.
		audioSource.GetComponent<AudioSource>().priority = 1;
		audioSource.GetComponent<AudioSource>().minDistance = minDistance;
		audioSource.GetComponent<AudioSource>().maxDistance = maxDistance;
		audioSource.GetComponent<AudioSource>().volume = volume;
		audioSource.GetComponent<AudioSource>().clip = audioClip;
		audioSource.GetComponent<AudioSource>().loop = loop;
		
		if(playNow){
			audioSource.GetComponent<AudioSource>().playOnAwake = true;
			audioSource.GetComponent<AudioSource>().Play();
		}else{
			audioSource.GetComponent<AudioSource>().playOnAwake = false;
		}
		
		// Destroy When Finished
		if(destroyAfterFinished)
		{
			if (audioClip)
				Destroy (audioSource, audioClip.length);
			else
				Destroy (audioSource);
		}
		
		return audioSource.GetComponent<AudioSource>();
	}
}
