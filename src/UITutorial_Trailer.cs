/*
 * Copies the tint of the play screen's trailer button onto spr_Trailer every frame. The first
 * click of that button unsubscribes the handler and recycles the tutorial.
 */
using UnityEngine;

public class UITutorial_Trailer : UITutorial {

	private UISprite play_Trailer;
	public UISprite spr_Trailer;

	void Start() {
		UIPlay uiPlay = FindObjectOfType(typeof(UIPlay)) as UIPlay;
		
		if (!ReferenceEquals(uiPlay, null)) {
			play_Trailer = uiPlay.btnTrailer.GetComponent<UISprite>();

			UIEventListener.Get(uiPlay.btnTrailer.gameObject).onClick += OnClickTrailer;
		}
	}
	
	void OnClickTrailer(GameObject button) {
		UIEventListener.Get(button.gameObject).onClick -= OnClickTrailer;
		
		thisControl.Recycle(this);
	}

	void Update() {
		if (!ReferenceEquals(spr_Trailer, null) && !ReferenceEquals(play_Trailer, null)) {
			spr_Trailer.color = play_Trailer.color;
		}
	}
	
}
