/*
 * Moves and scales the object from its from values to its to values over durationTime. It calls
 * OnStartPop at the start and OnFinishPop once at the end. stopPop jumps to the end state and sets
 * a flag that ends a running pop on its next frame. isStopPop is never cleared, so once a pop has
 * finished or been stopped, startPop skips the animation and finishes at once.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectPop : MonoBehaviour {
	public delegate void VoidDelegateGame(GameObject gameObject);
	public VoidDelegateGame OnFinishPop;
	public VoidDelegateGame OnStartPop;
	
	public Vector3 fromPosition;
	public Vector3 toPosition;
	
	public Vector3 fromScale;
	public Vector3 toScale;
	
	public float durationTime = 1f;
	
	private float time;
	private bool isStopPop = false;
	
	// Use this for initialization
	void Start () 
	{	
		transform.localPosition = fromPosition;
		transform.localScale = fromScale;
	}

	
	IEnumerator Pop()
	{

		while(!isStopPop && time <= 1)
		{
			time += Time.deltaTime*(1 / durationTime);
			transform.localPosition = Vector3.Lerp(fromPosition,toPosition,time);	
			transform.localScale = Vector3.Lerp(fromScale,toScale,time);
			yield return new WaitForSeconds(0);
		}
		
		finishPop();
	}
	
	public void startPop(VoidDelegateGame _finishPop = null)
	{
		// The callback is added to OnFinishPop. finishPop clears the list after firing, so each
		// callback runs once.
		OnFinishPop += _finishPop;
				
		if(!isStopPop)
		{
			if(null != OnStartPop)
			{
				// OnStartPop is passed null, not this GameObject.
				OnStartPop(null);
			}
			StartCoroutine(Pop());
		}
		else
		{
			finishPop();
		}
	}
	
	public void stopPop()
	{
		if(!isStopPop)
		{
			isStopPop = true;
			transform.localPosition = toPosition;	
			transform.localScale = toScale;
			
		}
	}
	
	public bool IsStop()
	{
		return isStopPop;
	}
	
	public void finishPop()
	{
		isStopPop = true;
		transform.localPosition = toPosition;	
		transform.localScale = toScale;
		
		if(OnFinishPop != null)
		{
			OnFinishPop(gameObject);
			OnFinishPop = null;
		}
	}
}
