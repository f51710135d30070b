/*
 * Pauses the game through GameControl whenever the tutorial is enabled. It recycles on the first
 * click of the play screen's treasure box button.
 */
using UnityEngine;

public class UITutorial_PlayTreasureBox : UITutorial {

	private UISprite play_TreasureBox;
	public UISprite spr_TreasureBox;

	void Start() {
		UIPlay uiPlay = FindObjectOfType(typeof(UIPlay)) as UIPlay;

		if (!ReferenceEquals(uiPlay, null)) {
			play_TreasureBox = uiPlay.uiPlayTreasureBox.btnTreasureBox.GetComponent<UISprite>();

			UIEventListener.Get(uiPlay.uiPlayTreasureBox.btnTreasureBox.gameObject).onClick += OnClickTreasureBox;
		}
	}

	void OnClickTreasureBox(GameObject button) {
		// Unsubscribing before recycling keeps a later click from recycling again.
		UIEventListener.Get(button.gameObject).onClick -= OnClickTreasureBox;
		
		thisControl.Recycle(this);
	}

	public override void InitOnEnable() {
		if (GameControl.Instance) {
			GameControl.Instance.setPause();
		}
	}
}
