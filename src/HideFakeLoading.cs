/*
 * Waits until the end of the frame, sets the static flag so later instances skip this, then calls
 * Platform.HideFakeLoading.
 */
using UnityEngine;
using System.Collections;

public class HideFakeLoading : MonoBehaviour {
	
	public static bool IsHideFakeLoading = false;

	// Use this for initialization
	void Start () {
		if (!IsHideFakeLoading) {
			StartCoroutine(_HideFakeLoading());
		}
	}
	
	IEnumerator _HideFakeLoading() {
		yield return new WaitForEndOfFrame();
		IsHideFakeLoading=true;
		Platform.HideFakeLoading();
	}
}
