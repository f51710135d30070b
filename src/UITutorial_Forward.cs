/*
 * Covers the play screen's move-forward button. Update copies that button's width and height onto
 * spr_Forward every frame. The first press-down on the button unsubscribes the handler and
 * recycles this tutorial.
 */
using UnityEngine;

public class UITutorial_Forward : UITutorial {

	private UISprite play_Forward;
	public UISprite spr_Forward;

	void Start() {
		UIPlay uiPlay = FindObjectOfType(typeof(UIPlay)) as UIPlay;
		
		if (!ReferenceEquals(uiPlay, null)) {
			play_Forward = uiPlay.btnMoveForward.GetComponent<UISprite>();
			
			UIEventListener.Get(uiPlay.btnMoveForward.gameObject).onPress += OnPressMoveForward;
		}
	}

	void OnPressMoveForward(GameObject button, bool press) {
		// Only press-down counts; the release event, which arrives with press false, is ignored.
		if (press) {
			UIEventListener.Get(button.gameObject).onPress -= OnPressMoveForward;
			thisControl.Recycle(this);
		}
	}

	void Update() {
		if (!ReferenceEquals(spr_Forward, null) && !ReferenceEquals(play_Forward, null)) {
			spr_Forward.width = play_Forward.width;
			spr_Forward.height = play_Forward.height;
		}
	}
	
}
