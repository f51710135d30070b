/*
 * Restarts the scale effect on each child SpecialEffectScale, going from a random start index and
 * wrapping past the end. Each one gets a delay of 0, 0.03 and so on up to 0.15 seconds.
 */
using UnityEngine;

public class DailyGiftAppear : MonoBehaviour {

	private SpecialEffectScale[] effectScale;
		
	private void Awake()
	{
		effectScale = gameObject.GetComponentsInChildren<SpecialEffectScale>();
	}
	
	public void StartEffectAppear()
	{
		int i = 0;
		int mIndex = Random.Range(0,effectScale.Length);
		while(i < effectScale.Length)
		{
			mIndex = mIndex >= effectScale.Length ? 0 : mIndex;
			effectScale[mIndex].waitTime = Random.Range(0,6)*0.03f;
			effectScale[mIndex].StartEffect();
			i++;
			mIndex++;
		}
	}
}
