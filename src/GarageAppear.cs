/*
 * Starts this object's child position and scale effects together with the scale effects under
 * pointControl, staggered so the i-th of each waits i*0.04 seconds, for example 0.12 s for the
 * fourth (i=3).
 */
using UnityEngine;

public class GarageAppear : MonoBehaviour {

	private SpecialEffectPosition[] effectPosition;
	private SpecialEffectScale[] effectScale;
	private SpecialEffectScale[] effectScalePoints;

	public GameObject pointControl;

	void Awake () {
		effectPosition=gameObject.GetComponentsInChildren<SpecialEffectPosition>();
		effectScale=gameObject.GetComponentsInChildren<SpecialEffectScale>();
	
		effectScalePoints=pointControl.GetComponentsInChildren<SpecialEffectScale>();
	}

	public void StartEffectAppear()
	{
		// The loop stops at the shortest of the three arrays, so extra components in a longer
		// array are never started.
		for (int i = 0; i < effectPosition.Length&&i<effectScale.Length&&i<effectScalePoints.Length; i++) {
			effectScale[i].waitTime=i*0.04f;
			effectPosition[i].waitTime=i*0.04f;
			effectScalePoints[i].waitTime=i*0.04f;

			effectScalePoints[i].StartEffect();
			effectScale[i].StartEffect();
			effectPosition[i].StartEffect();
		}
	}
}
