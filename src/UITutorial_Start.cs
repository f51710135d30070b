/*
 * Places tran_Start on the car show's start button. On the first click of that button, it hides
 * the marker, disables this component and recycles the tutorial.
 */
using UnityEngine;

public class UITutorial_Start : UITutorial {

	private Transform carShow_Start;
	public Transform tran_Start;
	
	void Start() {
		UICarShow uiCarShow = FindObjectOfType<UICarShow>();
		if (null != uiCarShow) {
			carShow_Start = uiCarShow.btnStart.transform;
			UIEventListener.Get(uiCarShow.btnStart.gameObject).onClick += OnClickStart;

			tran_Start.SetParent(uiCarShow.btnStart.transform);
			tran_Start.localPosition = Vector3.zero;
		}
	}
	
	void OnClickStart(GameObject button) {
		UIEventListener.Get(button).onClick -= OnClickStart;
		// tran_Start now sits under the button, so whatever happens to this object does not reach
		// it and it must be hidden here.
		NGUITools.SetActive(tran_Start.gameObject, false);
		this.enabled = false;
		thisControl.Recycle(this);
	}
}
