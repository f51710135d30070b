/*
 * Scales a button between fromScale and toScale along the inherited animationCurve: forward on
 * press, backward on release. One coroutine runs at a time; a new press only changes its direction
 * and progress.
 */
using UnityEngine;
using System.Collections;

public class ButtonEffectScale : UIButtonEffect 
{

	public float durationTime = 0.1f;
	
	public Vector3 fromScale;
	public Vector3 toScale;


	private float timeSpeed;
	private float time;

	private bool isRuning;
	
	private bool isPositive = true;

	void Start ()
	{
		timeSpeed = 1 / durationTime;
	}

	protected override void OnPressEvent (bool onPress)
	{
		if ( onPress)
		{
			isPositive = true;
			
			// Progress comes from the x scale alone. For example, from 1 to 1.2 with a current
			// scale of 1.1 gives 0.5, and the release branch also gives 0.5.
			time = Mathf.InverseLerp(fromScale.x, toScale.x, this.transform.localScale.x);
		}
		else 
		{
			isPositive = false;
			time = Mathf.InverseLerp(toScale.x, fromScale.x, this.transform.localScale.x);
		}
		
		if (!isRuning)
		{
			StartCoroutine(EffectScale());
		}
	}
	
	IEnumerator EffectScale ()
	{
		isRuning = true;

		// The loop runs while time is at most 1, so the last frame can sample the curve slightly
		// past 1.
		while (time <= 1)
		{
			time += Time.deltaTime * timeSpeed;
				
			if (isPositive)
			{
				this.transform.localScale = fromScale * (1 - animationCurve.Evaluate(time)) + toScale * animationCurve.Evaluate(time);
			}
			else
			{
				this.transform.localScale = fromScale * (1 - animationCurve.Evaluate(1- time)) + toScale * animationCurve.Evaluate(1 - time);
			}
		
			yield return new WaitForSeconds(0);
		}
		
		isRuning = false;
	}
	
		
}
