/*
 * Fades the UIWidget's alpha from fromAlpha to toAlpha once StartAlphaChange is called, and can
 * then deactivate the object.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectAlpha : MonoBehaviour {
	[Header("HideAfter")]
	public bool IsHideAfter = false;
	
	[Header("Alpha")]
	[Range(0.0f, 1.0f)]
	public float fromAlpha = 0.2f;
	[Range(0.0f, 1.0f)]
	public float toAlpha = 1.0f;
	
	[Header("Speed")]
	public float speed = 10.0f;
	
	float time = float.MaxValue;
	UIWidget widget;
	
	// Use this for initialization
	void Start () 
	{
		widget = gameObject.GetComponent<UIWidget>();
	}
	
	public void StartAlphaChange()
	{
		// Start may not have run yet when this is called, so the widget is looked up here as well.
		if(null == widget)
		{
			widget = gameObject.GetComponent<UIWidget>();
		}
		
		if(null == widget)
		{
			return;
		}
		
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		time = 0.0f;
		
		StartCoroutine(AlphaChange());
	}
	
	IEnumerator AlphaChange()
	{
		
		while(time < 1.0f)
		{
			time += Time.deltaTime * speed;
			// MoveTowards moves at most time away from fromAlpha, so going from 0.2 to 1 reaches
			// the target at time 0.8. With speed 10 the whole fade takes about a tenth of a
			// second.
			widget.alpha = Mathf.MoveTowards(fromAlpha,toAlpha,time);
			yield return new WaitForSeconds(0);
		}
		
		if(IsHideAfter)
		{
			gameObject.SetActive(false);
		}
	}
}
