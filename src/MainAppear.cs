/*
 * Starts two lists of scale effects with a stagger of i*0.05 seconds each, counting from index 0
 * in both lists, so both lists begin at the same moment.
 */
using UnityEngine;

public class MainAppear : MonoBehaviour {

	public SpecialEffectScale[] effectScale_01;
	public SpecialEffectScale[] effectScale_02;

	void Awake () {
		// An unset or empty first list is filled from all child scale effects; the second list is
		// used only as assigned.
		if (effectScale_01 == null || effectScale_01.Length == 0) {
			effectScale_01= gameObject.GetComponentsInChildren<SpecialEffectScale> ();
		}
	}
	
	public void StartEffectAppear()
	{
		for (int i = 0; i < effectScale_01.Length; i++) {
			effectScale_01[i].waitTime=i*0.05f;
			effectScale_01[i].StartEffect();
		}

		for (int i = 0; i < effectScale_02.Length; i++) {
			effectScale_02[i].waitTime=i*0.05f;
			effectScale_02[i].StartEffect();
		}
	}
}
