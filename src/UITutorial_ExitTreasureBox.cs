/*
 * Shadows the treasure box's exit button. Each frame its tint is copied onto spr_Exit. The first
 * click on that button hides this overlay and recycles it 0.3 seconds later through OnRecycle.
 */
using UnityEngine;

public class UITutorial_ExitTreasureBox : UITutorial {

	private UISprite treasureBox_Exit;
	public UISprite spr_Exit;

	void Start() {
		UITreasureBox treasureBox = FindObjectOfType<UITreasureBox>();
		if (null != treasureBox) {
			treasureBox_Exit = treasureBox.btnExit.GetComponent<UISprite>();
			UIEventListener.Get(treasureBox.btnExit.gameObject).onClick += OnClickExit;
		}
	}

	void OnClickExit(GameObject button) {
		// Unsubscribing first keeps a later click from scheduling a second recycle.
		UIEventListener.Get(button.gameObject).onClick -= OnClickExit;
		NGUITools.SetActive(gameObject, false);
		Invoke("OnRecycle", 0.3f);
	}
	
	void OnRecycle() {
		thisControl.Recycle(this);
	}

	void Update() {
		if (null != treasureBox_Exit && null != spr_Exit) {
			spr_Exit.color = treasureBox_Exit.color;
		}
	}
	
}
