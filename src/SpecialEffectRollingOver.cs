/*
 * Flips the object about Y over durationTime. It turns to 90 degrees in the first half and calls
 * RollingOverOperation once at that edge-on point, where a subclass can change what is shown. It
 * then turns back to 0 in the second half.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectRollingOver : MonoBehaviour {


	[Header("Speed")]
	public float durationTime = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartRollingOver()
	{
		StartCoroutine(RollingOver());
	}
	
	IEnumerator RollingOver()
	{
		float time = 0.0f;
		bool isOperation = false;
		while(time < 1.0f)
		{
			time += Time.deltaTime * (1.0f / durationTime);
			if(time < 0.5f)
			{
				// 2*time maps each half onto 0..1, e.g. time 0.25 gives 45 degrees.
				transform.rotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero),Quaternion.Euler(new Vector3(0,90,0)),2.0f*time);
			}
			else
			{
				if(!isOperation)
				{
					RollingOverOperation();
					isOperation = true;
				}
				transform.rotation = Quaternion.Lerp(Quaternion.Euler(new Vector3(0,90,0)),Quaternion.Euler(Vector3.zero),2.0f*(time - 0.5f));
			}
			yield return new WaitForSeconds(0);
		}
		
	}
	
	public virtual void RollingOverOperation()
	{}
	
}
