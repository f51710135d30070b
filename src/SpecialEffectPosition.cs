/*
 * StartEffect jumps the object to fromPosition, waits waitTime seconds, then slides it to
 * toPosition over durationTime. Enabling the object places it at toPosition, so it rests at the
 * end point until started.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectPosition : MonoBehaviour {
	
	[Header("Position")]
	public Vector3 fromPosition = Vector3.zero;
	
	public Vector3 toPosition = Vector3.zero;
	
	public float waitTime = 0;
	
	public float durationTime = 1f;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void StartEffect()
	{
		StartCoroutine(EffectPosition());
	}
	
	void OnEnable()
	{
		transform.localPosition = toPosition;
	}
	
	IEnumerator EffectPosition()
	{
		transform.localPosition = fromPosition;
		float time = 0;
		
		while(time <= waitTime)
		{
			time += Time.deltaTime;
			yield return new WaitForSeconds(0);
		}
		
		time = 0;
		
		while(time <= 1)
		{
			time += Time.deltaTime*(1 / durationTime);
			transform.localPosition = Vector3.Lerp(fromPosition,toPosition,time);	
			yield return new WaitForSeconds(0);
		}
		
		transform.localPosition = toPosition;	
	}
}
