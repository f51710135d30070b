/*
 * Scales the object between fromScale and toScale along the inherited animationCurve after waiting
 * waitTime. It can run once, repeat, or go back and forth. Start runs it when OnAwake is set.
 * StartEffect and StopEffect start and stop it by coroutine name, and StopEffect snaps to toScale.
 * DailyGiftAppear sets waitTime before it calls StartEffect.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectScale : SpecialEffect {
	
	
	public enum EffectType{
		Once = 1,
		Loop = 2,
		PingPang = 3,			
	}
	public EffectType effectType = EffectType.Once;
	
	[Header("DurationTime")]
	public float durationTime = 0.5f;
	private float  timeSpeed;
	
	public Vector3 fromScale;
	public Vector3 toScale;
	
	[Header("WaitTime")]
	public float waitTime = 0f;
	
	[Header("OnAwake")]
	public bool OnAwake = true;
	
	// Use this for initialization
	void Start () 
	{
		// timeSpeed is set only here, so later changes to durationTime have no effect.
		timeSpeed = 1 / durationTime;
		
		if(OnAwake)
		{
			StartCoroutine("EffectScale");	
		}
	}
	
	public void StartEffect()
	{
		StartCoroutine("EffectScale");
	}
	
	public void StopEffect()
	{
		StopCoroutine("EffectScale");
		transform.localScale = toScale;
	}
	
	IEnumerator EffectScale()
	{
		float time = 0;
		
		// The object snaps to fromScale before the wait, so the delay is spent at the starting
		// size.
		transform.localScale = fromScale;
		
		while(time <= waitTime)
		{
			time += Time.deltaTime;
			yield return new WaitForSeconds(0);
		}
		
		time = 0;

		switch(effectType)
		{
			case EffectType.Once:
			{
				while(time <= 1)
				{
					time += Time.deltaTime*timeSpeed;
					transform.localScale = fromScale*(1-animationCurve.Evaluate(time)) + toScale*animationCurve.Evaluate(time);
					yield return new WaitForSeconds(0);
				}
			}
			break;
			
			
			case EffectType.Loop:
			{
				while(true)
				{
					time += Time.deltaTime*timeSpeed;
					if(time > 1)
					{
						time = 0;
					}
					// Loop runs from toScale to fromScale, the reverse of Once, and jumps back to
					// toScale each cycle.
					transform.localScale = toScale*(1-animationCurve.Evaluate(time)) + fromScale*animationCurve.Evaluate(time);
					yield return new WaitForSeconds(0);
				}
			}
			break;
			
			case EffectType.PingPang:
			{
				while(true)
				{
					time += Time.deltaTime*timeSpeed;
					
					if(time <= 1)
					{
						transform.localScale = fromScale*(1-animationCurve.Evaluate(time)) + toScale*animationCurve.Evaluate(time);
					}
					else if(time <= 2)
					{
						// 2-time mirrors the second half, e.g. time 1.25 reads the curve at 0.75
						// and heads back toward fromScale.
						transform.localScale = fromScale*(1-animationCurve.Evaluate(2-time)) + toScale*animationCurve.Evaluate(2-time);
					}
					else
					{
						time = 0;
					}
					
					yield return new WaitForSeconds(0);
				}
			}
			break;
		}
	}
}
