/*
 * Copies the tint of the play screen's repair button onto spr_Repair each frame. The first click
 * of that button unsubscribes the handler and recycles the tutorial, so recycling happens once.
 */
using UnityEngine;

public class UITutorial_Repair : UITutorial {

	private UISprite play_Repair;
	public UISprite spr_Repair;

	void Start() {
		UIPlay uiPlay = FindObjectOfType(typeof(UIPlay)) as UIPlay;
		if (!ReferenceEquals(uiPlay, null)) {
			play_Repair = uiPlay.btnRepair.GetComponent<UISprite>();

			UIEventListener.Get(uiPlay.btnRepair.gameObject).onClick += OnClickRepair;
		}
	}

	void OnClickRepair(GameObject button) {
		UIEventListener.Get(button.gameObject).onClick -= OnClickRepair;
		
		thisControl.Recycle(this);
	}

	void Update() {
		if (!ReferenceEquals(spr_Repair, null) && !ReferenceEquals(play_Repair, null)) {
			spr_Repair.color = play_Repair.color;
		}
	}
}
