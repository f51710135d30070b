/*
 * Rocks the object's Z rotation between fromEulerAnglesZ and toEulerAnglesZ along the inherited
 * animationCurve, in a coroutine. The coroutine starts on Start when OnAwake is set, or through
 * StartEffect. Once mode runs for onceShakeTime seconds with a shrinking amplitude, and Loop mode
 * runs until stopped. Disabling or stopping resets the rotation to zero.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectShake : SpecialEffect {

	private float timeSpeed=0;

	public float fromEulerAnglesZ=-10;
	public float toEulerAnglesZ=10;

	public enum EffectType
	{
		Once=1,							//循环次数计数
		Loop=2,							//循环
	}

	public EffectType effectType=EffectType.Once;

	[Header("DurationTime")]
	public float durationTime=0.5f;

	[Header("OnceShakeTime")]
	public float onceShakeTime = 2f;

	[Header("OnAwake")]
	public bool OnAwake =true;

	void Start () {
		// One pass along the curve takes durationTime seconds, so 0.5 gives a speed of 2 per
		// second.
		timeSpeed= 1f/durationTime;

		if (OnAwake) {
			StartCoroutine("EffectShake");
		}
	}

	void OnDisable() {
		transform.localEulerAngles=Vector3.zero;
	}

	public void StartEffect()
	{
		StartCoroutine("EffectShake");
	}
	
	public void StopEffect()
	{
		StopCoroutine("EffectShake");
		transform.localEulerAngles=Vector3.zero;
	}
	
	private IEnumerator EffectShake(){

		float time=0;
		float shakeTime=0;
		switch(effectType)
		{
		case EffectType.Once:
			float frequency = 0 ;
			while(shakeTime<=onceShakeTime)
			{
				shakeTime += Time.deltaTime ;
				// The amplitude factor falls from 1.0 at the start to 0.4 at onceShakeTime;
				// halfway it is 0.4 + 0.6*cos(π/4) ≈ 0.82.
				frequency = 0.4f + 0.6f*Mathf.Cos(shakeTime/onceShakeTime*Mathf.PI*0.5f) ;
				time+=Time.deltaTime*timeSpeed;
				if(time>1)
				{
					time=0;
				}
				transform.localEulerAngles=
					new Vector3(0,0,frequency*fromEulerAnglesZ *(1-animationCurve.Evaluate(time))
					            +frequency*toEulerAnglesZ *animationCurve.Evaluate(time));

				yield return new WaitForSeconds(0);
			}

			break;
		case EffectType.Loop:
			while(true)
			{
				if(time>1)
				{
					time=0;
				}
				time+=Time.deltaTime*timeSpeed;
				transform.localEulerAngles=
					new Vector3(0,0,fromEulerAnglesZ*(1-animationCurve.Evaluate(time))
					            +toEulerAnglesZ*animationCurve.Evaluate(time));
				yield return new WaitForSeconds(0);
			}
		}
		transform.localEulerAngles=Vector3.zero;
	}
}
