/*
 * Shows whether the finished small game succeeded and how much gold it paid. The panel is filled
 * when its show effect starts, and a click or Esc hides it. After hiding, it opens the small game
 * finish screen.
 */
using UnityEngine;

public class UISmallGameDecision : UISpecialEffectUser {
	public Texture success;
	public Texture failed;
	public UITexture decisionShow;
	public UIButton btnScreen;
	public SpecialEffectNumberAdd lab_Num;
	
	public UIPlay m_uiPlay;



	private UIControl m_uiControl;
	
	void Awake() {
		m_uiControl = gameObject.GetComponentInParent<UIControl>();
		UIEventListener.Get(btnScreen.gameObject).onClick += OnClickScreen; 
	}
	private void OnEnable(){
		// GetComponentInParent finds no UIControl when the panel has no such parent, so the Esc
		// hook is skipped then.
		if(m_uiControl){
			m_uiControl.RegisterOnEscListener(OnClickEsc);
		}
	}
	private void OnDisable(){
		if(m_uiControl){
			m_uiControl.UnRegisterOnEscListener(OnClickEsc);
		}
	}
	private void OnClickEsc(){
		OnClickScreen(null);
	}

	private void OnClickScreen(GameObject button){
		SpecialEffectControl.SetActive(gameObject , false ,false);
	}
	
	private void setPanelInfo(){
		// On success, the reward is granted and completion handlers run each time the panel shows.
		// Destruction pays rewardGoldNum per scored point, so 5 gold times 12 points displays 60.
		if(SmallGameControl.EvaluateCurrentSmallGame()){
			decisionShow.mainTexture = success;
			if(SmallGameControl.GetCurrentSmallGameInfo().smallGameType == SmallGameType.Destruction)
			{ 
				lab_Num.setText(SmallGameControl.GetCurrentSmallGameInfo().rewardGoldNum * SmallGameControl.GetCurrentScore());
			}
			else
			{
				lab_Num.setText(SmallGameControl.GetCurrentSmallGameInfo().rewardGoldNum);
			}

			SmallGameControl.GetSmallGameReward();

			//玩家购车任务
			SmallGameControl.Implement_OnSmallGameComplete();
		}else {
			decisionShow.mainTexture = failed;
			lab_Num.setText(0);
		}
		//处理图片太小不能填满背景的显示问题
		decisionShow.MakePixelPerfect();
	}
	
	public override void HelpShowFront ()
	{
		setPanelInfo();
		Singleton<UIEffect>.Instance.createEffectWhite();
	}

	public override void HelpHideFront ()
	{
	}

	public override void HelpHideBack ()
	{
		m_uiControl.createSmallGameFinish();
	}
}
