/*
 * The confirm button hides this hint through SpecialEffectControl. The continue button of the
 * treasure box opening screen unsubscribes itself and recycles the tutorial.
 */
using UnityEngine;

public class UITutorial_OpenTreasureBoxHint : UITutorial {

	public UIButton btnConfirm;

	void Start() {
		UIEventListener.Get(btnConfirm.gameObject).onClick += OnClickConfirm;
		UITreasureBoxOpen treasureBoxOpen = FindObjectOfType<UITreasureBoxOpen>();
		if (treasureBoxOpen) {
			UIEventListener.Get(treasureBoxOpen.btnContinue.gameObject).onClick += OnClickContinue;
		}
	}
	
	void OnClickConfirm(GameObject button) {
		SpecialEffectControl.SetActive(gameObject, false, false);
	}

	void OnClickContinue(GameObject button) {
		UIEventListener.Get(button.gameObject).onClick -= OnClickContinue;
		thisControl.Recycle(this);
	}
	
}
