/*
 * A sprite whose width or height can be animated to a new value over 0.2 s by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class UISpriteDynamic : UISprite
{
	private float durationTime = 0.2f;
	
	public void SetWidth (int _width)
	{
		// The starting width is captured at the moment of the call.
		StartCoroutine (DynamicWidth(_width, width));
	}
	private IEnumerator DynamicWidth(int _width, int originWidth = 0)
	{
		float time = 0;
		while (time <= 1)
		{
			time += Time.deltaTime * (1 / durationTime);
			// Mathf.Lerp clamps its factor, so the last pass sets the exact target. For example,
			// from 100 to 200 at time 0.5 the width is 150.
			width = (int)Mathf.Lerp(originWidth, _width, time);
			
			yield return new WaitForSeconds(0);
		}
	}
	
	public void SetHeight (int _height)
	{
		StartCoroutine (DynamicHeight(_height, height));
	}
	private IEnumerator DynamicHeight(int _height, int originHeight = 0)
	{
		float time = 0;
		while (time <= 1)
		{
			time += Time.deltaTime * (1 / durationTime);
			height = (int)Mathf.Lerp(originHeight, _height, time);
			
			yield return new WaitForSeconds(0);
		}
	}
}
