/*
 * Shows the result of the finished small game beside the player's best, and offers going back or
 * playing again. setUIInfo fills the title, a sign sprite chosen by game type and per-type score
 * text when the panel shows. Back resumes the game, restores the play UI and ends the small game.
 * Restart resumes, restarts the game and puts the play UI back into small game mode. Esc acts as
 * Back, and the platform feature view is shown and hidden with the panel.
 */
using UnityEngine;

public class UISmallGameFinish : UISpecialEffectUser {
	public UIButton btnBack;
	public UIButton btnRestart;
	
	public UILabel labScore;
	public UILabel labBestScore;
	public UILabel labTitle;
	public UISprite sprTitleSign;

	private UIControl m_uiControl;
	
	/// <summary>
	/// Indexed by the numeric SmallGameType value, so only values 0 to 2 map to a sprite name.
	/// </summary>
	private string[] strSignSprName = new string[]{"Game_box","Game_time","Game_safe"};
	
	void Awake() {
		m_uiControl = gameObject.GetComponentInParent<UIControl>();
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack; 
		UIEventListener.Get(btnRestart.gameObject).onClick += OnClickRestart; 
	}
	private void OnClickBack(GameObject button){
		Singleton<GameControl>.Instance.setResume();
		SpecialEffectControl.SetActive(gameObject , false ,false);
		Singleton<UIPlay>.Instance.setActive(true);
		Singleton<GameControl>.Instance.FinishSmallGame();	
	}
	
	private void OnClickRestart(GameObject button){
		Singleton<GameControl>.Instance.setResume();
		SpecialEffectControl.SetActive(gameObject , false ,false);
		Singleton<GameControl>.Instance.RestartSmallGame();
		// Restart calls the start hook directly, without going through the start screen that
		// UIPlaySmallGame opens.
		SmallGameControl.Implement_OnSmallGameStart();
		Singleton<UIPlay>.Instance.setActive(true);
		Singleton<UIPlay>.Instance.setPlaySmallGameType(true);
	}
	public void setUIInfo(){
		labTitle.text = SmallGameControl.GetCurrentSmallGameInfo().smallGameName;
		sprTitleSign.spriteName = strSignSprName [(int)SmallGameControl.GetCurrentSmallGameInfo ().smallGameType];
		string currentString= string.Empty;
		string bestString= string.Empty;
		switch(SmallGameControl.GetCurrentSmallGameInfo().smallGameType){
			case SmallGameType.Destruction:
				currentString = SmallGameControl.GetCurrentScore() + " / " + SmallGameControl.GetCurrentSmallGameInfo().requirementCount;
				bestString = string.Empty + SmallGameControl.GetPlayerScore();
				break;
			case SmallGameType.Trial:
				float currentPlayerCost = SmallGameControl.GetCurrentPlayerCrossTime();
				// Example: 83.25 seconds becomes 1:23:250.
				currentString = string.Format ("{0:0}:{1:00}:{2:000}", (int)currentPlayerCost/60, (int)currentPlayerCost % 60,(int)((currentPlayerCost-(int)currentPlayerCost)*1000));
				currentPlayerCost = SmallGameControl.GetPlayerCrossTime();
				// A best of float.MaxValue is treated as no recorded time and shown as dashes.
				if(currentPlayerCost == float.MaxValue){
					bestString = "- : -- : ---";
				}else{
					bestString = string.Format ("{0}:{1:00}:{2:000}", (int)currentPlayerCost/60, (int)currentPlayerCost % 60,(int)((currentPlayerCost-(int)currentPlayerCost)*1000));
				}
				break;
			case SmallGameType.SafeDriving:
				// A run that used up all hits stored no cross time, so it shows Fail instead.
				if(SmallGameControl.GetRemainToHitTimes() > 0){
					currentPlayerCost = SmallGameControl.GetCurrentPlayerCrossTime();
					currentString = string.Format ("{0:0}:{1:00}:{2:000}", (int)currentPlayerCost/60, (int)currentPlayerCost % 60,(int)((currentPlayerCost-(int)currentPlayerCost)*1000));
				}else{
					currentString = "Fail";
				}
				currentPlayerCost = SmallGameControl.GetPlayerCrossTime();
				if(currentPlayerCost == float.MaxValue){
					bestString = "- : -- : ---";
				}else{
					bestString = string.Format ("{0}:{1:00}:{2:000}", (int)currentPlayerCost/60, (int)currentPlayerCost % 60,(int)((currentPlayerCost-(int)currentPlayerCost)*1000));
				}
				break;
		}
		labScore.text = currentString;
		labBestScore.text = bestString;
	}
	private void OnEnable(){
		m_uiControl.RegisterOnEscListener(OnClickEsc);
	}
	private void OnDisable(){
		m_uiControl.UnRegisterOnEscListener(OnClickEsc);
	}
	private void OnClickEsc(){
		OnClickBack (null);
	}
	public override void HelpShowFront ()
	{
		setUIInfo();
	}
	public override void HelpShowBack ()
	{
		Platform.ShowFeatureView();
	}
	public override void HelpHideFront ()
	{
		Platform.HideFeatureView();
	}
}
