/*
 * After StartMove, activates the object and moves it along moveDirection in its own space at
 * sportSpeed for moveTime seconds. It can then hide the object.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectMove : MonoBehaviour {
	
	[Header("HideAfter")]
	public bool IsHideAfter = false;
	
	[Header("Direction")]
	public Vector3 moveDirection = Vector3.zero;
	
	
	[Header("Time")]
	public float moveTime = 5.0f;
	
	
	[Header("Speed")]
	public float sportSpeed = 10.0f; 
	
	
	float time = float.MaxValue;
		
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void StartMove()
	{
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		time = 0.0f;
		
		StartCoroutine(Move());
	}
	
	IEnumerator Move()
	{
		
		while(time < moveTime)
		{
			time += Time.deltaTime;
			// Each second it moves moveDirection times sportSpeed, so (1,0,0) at 10 covers 10
			// units.
			transform.Translate(moveDirection*sportSpeed*Time.deltaTime,Space.Self);
			yield return new WaitForSeconds(0);
		}
		
		if(IsHideAfter)
		{
			gameObject.SetActive(false);
		}
	}
}
