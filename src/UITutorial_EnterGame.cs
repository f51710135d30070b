/*
 * Waits until the end of the first frame after Start, then loads the City scene.
 */
using System.Collections;
using UnityEngine;

public class UITutorial_EnterGame : UITutorial {

	void Start() {
		//进入游戏
		StartCoroutine(EnterGame());
	}
	
	private IEnumerator EnterGame() {
		yield return new WaitForEndOfFrame();
		Application.LoadLevel("City");
	}

}
