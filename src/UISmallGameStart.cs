/*
 * Presents the chosen small game before it begins: its name, a sign sprite by type, the player's
 * best result and the gold reward. The panel is filled when its show effect starts. Start hides
 * it, restores the play UI in small game mode, closes the scene view and fires the start hook.
 * Back or Esc restores the plain play UI and ends the small game. The platform feature view is
 * shown and hidden with the panel.
 */
using UnityEngine;

public class UISmallGameStart : UISpecialEffectUser {
	public UIButton btnBack;
	public UIButton btnStart;
	public UILabel labTitle;
	public UILabel labScore;
	public UILabel labRewardGoldNum;
	public UISprite sprTitleSign;
	
	private string[] strSignSprName = new string[]{"Game_box","Game_time","Game_safe"};
	
	private UIControl m_uiControl;
	
	void Awake() {
		m_uiControl = gameObject.GetComponentInParent<UIControl>();
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack; 
		UIEventListener.Get(btnStart.gameObject).onClick += OnClickStart; 
	}
	private void OnClickBack(GameObject button){
		SpecialEffectControl.SetActive(gameObject , false, false);
		Singleton<UIPlay>.Instance.setActive(true);
		Singleton<GameControl>.Instance.FinishSmallGame();
	}
	private void OnClickStart(GameObject button){
		SpecialEffectControl.SetActive(gameObject , false , false);
		Singleton<UIPlay>.Instance.setActive(true);
		Singleton<UIPlay>.Instance.setPlaySmallGameType(true);
		Singleton<CamCarControl>.Instance.CloseSeeScene();
		SmallGameControl.Implement_OnSmallGameStart();
	}
	private void InitSmallGameStartUIInfo(){
		labTitle.text = SmallGameControl.GetCurrentSmallGameInfo().smallGameName;
		sprTitleSign.spriteName = strSignSprName [(int)SmallGameControl.GetCurrentSmallGameInfo ().smallGameType];
		switch(SmallGameControl.GetCurrentSmallGameInfo().smallGameType){
			case SmallGameType.Destruction:
				labScore.text = string.Empty + SmallGameControl.GetPlayerScore();
				// Destruction prefixes the gold with X, matching the per-point payout in the
				// decision screen.
				labRewardGoldNum.text = "X" + SmallGameControl.GetCurrentSmallGameInfo().rewardGoldNum;
				break;
			case SmallGameType.Trial:
			case SmallGameType.SafeDriving:{
				labRewardGoldNum.text = string.Empty + SmallGameControl.GetCurrentSmallGameInfo().rewardGoldNum;
				float currentPlayerCost = SmallGameControl.GetPlayerCrossTime();
				// A best of float.MaxValue shows dashes; otherwise 125.5 seconds reads 2:05:500,
				// for example.
				if(currentPlayerCost == float.MaxValue){
					labScore.text = "- : -- : ---";
				}else{
					labScore.text = string.Format ("{0}:{1:00}:{2:000}", (int)currentPlayerCost/60, (int)currentPlayerCost % 60,(int)((currentPlayerCost-(int)currentPlayerCost)*1000));
				}
				break;
			}
			// Other types leave the score and reward labels unchanged and only log.
			default:
			Debug.Log("UISmallGameStart SmallGameControl.GetCurrentSmallGameInfo ！！！");
			break;
		}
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
		InitSmallGameStartUIInfo();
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
