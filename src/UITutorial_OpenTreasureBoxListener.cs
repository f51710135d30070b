/*
 * Recycles the tutorial once the treasure box opening popup reports it has finished. The listener
 * is removed on that call and again on destroy.
 */
using UnityEngine;

public class UITutorial_OpenTreasureBoxListener : UITutorial {

	void Start() {
		UITreasureBoxOpen.RegisterOnFinishPopListener(FinishOpenTreasureBox);
	}

	void OnDestroy() {
		UITreasureBoxOpen.UnRegisterOnFinishPopListener(FinishOpenTreasureBox);
	}

	void FinishOpenTreasureBox() {
		UITreasureBoxOpen.UnRegisterOnFinishPopListener(FinishOpenTreasureBox);
		thisControl.Recycle(this);
	}
	
}
