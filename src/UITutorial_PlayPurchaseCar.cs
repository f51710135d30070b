/*
 * Shows a purchase-car prompt over the play screen in AI levels only. It keeps its parent visible
 * exactly when the play UI is, and starts the color tween while shown. Clicking the button sets
 * the CarShow load type and loads the main scene.
 */
using UnityEngine;

public class UITutorial_PlayPurchaseCar : UITutorial {

	public GameObject thisParent;
	public UIButton btnPurchaseCar;
	public TweenColor effectColor;

	private UIPlay m_uiPlay = null;

	void Start() {
		m_uiPlay = FindObjectOfType<UIPlay>();
		//修改界面深度为1
		UIPanel panel = thisControl.gameObject.GetComponent<UIPanel>();
		if (panel) {
			// Sets the depth on the UIPanel of thisControl's object, not on this tutorial's own
			// object.
			panel.depth = 1;
		}
		UIEventListener.Get(btnPurchaseCar.gameObject).onClick += OnClickPurchaseCar;
	}
	
	void OnClickPurchaseCar(GameObject button) {
		UIControl.uiControlLoadType = UIControl.UIControlLoadType.CarShow;
		UILoading.LoadScene(SceneLoadingManage.Main, UILoading.LoadingType.Enter);
	}
	
	void Update() {
		//切换界面时，父物体显示与playUI一致
		if (GlobalData.GetGameLevelType() == GameLevelType.Ai) {
			if (thisParent.activeSelf != m_uiPlay.gameObject.activeSelf) {
				NGUITools.SetActive(thisParent, m_uiPlay.gameObject.activeSelf);
			}
			//显示时让颜色闪烁
			if (thisParent.activeSelf && !effectColor.enabled) {
				effectColor.enabled = true;
			}
		} else {
			if (thisParent.activeSelf) {
				NGUITools.SetActive(thisParent, false);
			}
		}
	}
}
