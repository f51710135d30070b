/*
 * Animates a button's local rotation between fromRotation and toRotation along the inherited
 * animationCurve: forward on press, backward on release. A single coroutine does the work.
 */
using UnityEngine;
using System.Collections;

public class ButtonEffectRotation : UIButtonEffect 
{
	public float durationTime = 0.1f;

	public Vector3 fromRotation;
	public Vector3 toRotation;
		
	private float timeSpeed;
	private float time;
		
	private bool isRuning;
		
	private bool isPositive = true;
	
	void Start ()
	{
		// Computed once, so later changes to durationTime have no effect; 0.1 s gives 10 progress
		// units per second.
		timeSpeed = 1 / durationTime;
	}
	
	protected override void OnPressEvent (bool onPress)
	{
		if (onPress)
		{
			isPositive = true;
				
			time = Mathf.InverseLerp(fromRotation.z, toRotation.z, this.transform.localEulerAngles.z);
		}
		else
		{
			isPositive = false;
			time = Mathf.InverseLerp(toRotation.z, fromRotation.z, this.transform.localEulerAngles.z);
		}
		
		// A press during a running animation only resets time and direction, and the running loop
		// picks them up. At most one coroutine runs at a time.
		if (!isRuning)
		{
			StartCoroutine(EffectRotation());
		}
	}

	IEnumerator EffectRotation ()
	{
		isRuning = true;

		while (time <= 1)
		{
			time += Time.deltaTime * timeSpeed;
				
			if (isPositive)
			{
				this.transform.localEulerAngles = fromRotation * (1 - animationCurve.Evaluate(time)) + toRotation * animationCurve.Evaluate(time);
			}
			else
			{
				// In reverse the curve is sampled at 1 - time, moving from toRotation back toward
				// fromRotation.
				this.transform.localEulerAngles = fromRotation * (1 - animationCurve.Evaluate(1- time)) + toRotation * animationCurve.Evaluate(1 - time);
			}
		
			yield return new WaitForSeconds(0);
		}
		
		isRuning = false;
	}
}
