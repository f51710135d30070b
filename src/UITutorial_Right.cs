/*
 * Teaches the right-steer button. The game is paused while the tutorial is enabled and resumed
 * when it is disabled. Update mirrors the forward button's size and the right button's tint onto
 * the tutorial sprites, and the first press-down on the right button recycles the tutorial.
 */
using UnityEngine;

public class UITutorial_Right : UITutorial {

	private UISprite play_Forward;
	private UISprite play_Right;
	public UISprite spr_Forward;
	public UISprite spr_Right;
	[Header("Hint Position_02")]
	public Transform hintPosition_02;

	public override void InitAwake() {
		base.InitAwake();
		// The hint is parented to hintPosition_02 with zero local offset and rotation, so it
		// follows that transform.
		if (hintPosition_02) {
			GameObject hint = Instantiate(thisControl.prefab_Hint) as GameObject;
			hint.transform.SetParent(hintPosition_02);
			hint.transform.localScale = Vector3.one;
			hint.transform.localPosition = Vector3.zero;
			hint.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	public override void InitOnEnable() {
		if (GameControl.Instance) {
			GameControl.Instance.setPause();
		}
	}
	
	public override void InitOnDisable() {
		//让游戏继续
		if (GameControl.Instance) {
			GameControl.Instance.setResume();
		}
	}
	
	void Start() {
		UIPlay uiPlay = FindObjectOfType(typeof(UIPlay)) as UIPlay;

		if (!ReferenceEquals(uiPlay, null)) {
			play_Forward = uiPlay.btnMoveForward.GetComponent<UISprite>();
			play_Right = uiPlay.uiPlaySteer.btnRight.GetComponent<UISprite>();

			UIEventListener.Get(uiPlay.uiPlaySteer.btnRight.gameObject).onPress += OnPressRight;
		}
	}

	void OnPressRight(GameObject button, bool press) {
		// Only press-down counts; the release, which arrives with press false, is ignored.
		if (press) {
			UIEventListener.Get(button.gameObject).onPress -= OnPressRight;
			thisControl.Recycle(this);
		}
	}

	void Update() {
		if (!ReferenceEquals(spr_Forward, null) && !ReferenceEquals(play_Forward, null)) {
			spr_Forward.width = play_Forward.width;
			spr_Forward.height = play_Forward.height;
		}
		if (!ReferenceEquals(spr_Right, null) && !ReferenceEquals(play_Right, null)) {
			spr_Right.color = play_Right.color;
		}
	}
}
