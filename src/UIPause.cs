/*
 * Pause menu that resumes the game, leaves the level, toggles music and sound, and picks the
 * steering input. The resume and back clicks record an intent in currentButtonType and start
 * hiding the panel. HelpHideBack then acts on that intent, and only the Back case loads another
 * scene. isHideState is set in HelpHideFront and cleared in HelpHideBack, and the back button
 * ignores clicks while it is set. Showing the panel refreshes the label, sound states and steering
 * sprites through setPanelInfo.
 */
using UnityEngine;

public class UIPause : UISpecialEffectUser
{
    /// <summary>
    /// 继续按钮
    /// </summary>
    public UIButton btnContinue;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public UIButton btnBack;
    /// <summary>
    /// 音乐设置
    /// </summary>
    public UIButton btnMusic;
    /// <summary>
    /// 音效设置
    /// </summary>
    public UIButton btnSound;
    /// <summary>
    /// UI箭头
    /// </summary>
    public UIButton btnSteerButton;
    /// <summary>
    /// UI方向盘
    /// </summary>
    public UIButton btnSteerWheel;
    /// <summary>
    /// 手机重力感应
    /// </summary>
    public UIButton btnAcceleration;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton btnScreen;
    /// <summary>
    /// 返回按钮信息标签
    /// </summary>
    private UILabel labBackInfo;
    /// <summary>
    /// 音乐设置状态显示
    /// </summary>
    public SettingStateShow settingStateShowMusic;
    /// <summary>
    /// 音效设置状态显示
    /// </summary>
    public SettingStateShow settingStateShowSound;
    /// <summary>
    /// 背景
    /// </summary>
    public GameObject backGround;
	private UIControl m_uiControl;

    private enum UIPauseButtonType
    {
        /// <summary>
        /// 继续
        /// </summary>
        Resume=1,
        /// <summary>
        /// 返回菜单
        /// </summary>
        Back=2,
        /// <summary>
        /// 返回关卡
        /// </summary>
        BackLevel=3,
    };
    /// <summary>
    /// This is set by the resume and back clicks and consumed in HelpHideBack.
    /// </summary>
    private UIPauseButtonType currentButtonType = UIPauseButtonType.Resume;

    void Awake()
    {
		m_uiControl = gameObject.GetComponentInParent<UIControl> ();
        UIEventListener.Get(btnContinue.gameObject).onClick += OnClickContinue;
        UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
        UIEventListener.Get(btnScreen.gameObject).onClick += OnClickContinue;
        UIEventListener.Get(btnMusic.gameObject).onClick += OnClickMusic;
        UIEventListener.Get(btnSound.gameObject).onClick += OnClickSound;
        UIEventListener.Get(btnSteerButton.gameObject).onClick += OnClickSteerButton;
        UIEventListener.Get(btnSteerWheel.gameObject).onClick += OnClickSteerWheel;
        UIEventListener.Get(btnAcceleration.gameObject).onClick += OnClickAcceleration;
        // The back label is optional, and setPanelInfo skips it when no UILabel child exists.
        labBackInfo = btnBack.gameObject.GetComponentInChildren<UILabel>();
    }
    /// <summary>
    /// 监听继续按钮点击回调
    /// </summary>
    /// <param name="button">静默回设参数</param>
	private void OnClickContinue(GameObject button){
		currentButtonType = UIPauseButtonType.Resume;
        SpecialEffectControl.SetActive(gameObject,false);
        Singleton<GameControl>.Instance.setResume();
	}
    /// <summary>
    /// 监听返回按钮点击回调
    /// </summary>
    /// <param name="button">静默回设参数</param>
	private void OnClickBack(GameObject button){
        // Repeated back clicks between the start of a hide and HelpHideBack are ignored.
        if (isHideState==true)
        {
            return;
        }
		// Outside Free mode, the small game is resumed and finished right here, before the hide.
		// In Free mode, leaving waits for HelpHideBack.
		if(GlobalData.GetGameLevelType() != GameLevelType.Free)
		{
			currentButtonType = UIPauseButtonType.BackLevel;
            Singleton<UIPlay>.Instance.setPlaySmallGameType(false);
            Singleton<GameControl>.Instance.setResume();
            Singleton<GameControl>.Instance.FinishSmallGame();
		}else{
			currentButtonType = UIPauseButtonType.Back;
		}
        SpecialEffectControl.SetActive(gameObject,false);
	}

    /// <summary>
    /// 监听音乐设置按钮点击回调
    /// </summary>
    /// <param name="button">静默回设参数</param>
    private void OnClickMusic(GameObject button)
    {
        // The indicator shows the value read back from GameData after the toggle.
        GameData.SetMusicState(!GameData.GetMusicState());
        settingStateShowMusic.SetState(GameData.GetMusicState());
    }

    /// <summary>
    /// 监听音效设置按钮点击回调
    /// </summary>
    private void OnClickSound(GameObject button)
    {
        GameData.SetSoundState(!GameData.GetSoundState());
        settingStateShowSound.SetState(GameData.GetSoundState());
    }

	/// <summary>
	/// 箭头控制按钮
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnClickSteerButton(GameObject button)
	{
        PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerButton);
		setPanelInfo();
	}
	/// <summary>
	/// 方向盘控制按钮
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnClickSteerWheel(GameObject button)
    {
		// During the tutorial, wheel and gravity steering are refused with a tip, but the arrow
		// steering stays selectable.
		if(TutorialManage.GetTutorialOperationState()==true)
		{
			Singleton<UIEffect>.Instance.uiEffectTip.Play(UIEffectTip.TipType.Tutorial);
			return;
		}
        PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerWheel);
		setPanelInfo();
	}
	/// <summary>
	/// 重力控制按钮
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnClickAcceleration(GameObject button)
	{
		if(TutorialManage.GetTutorialOperationState()==true)
		{
			Singleton<UIEffect>.Instance.uiEffectTip.Play(UIEffectTip.TipType.Tutorial);
			return;
		}
        PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.Acceleration);
		setPanelInfo ();
	}

    /// <summary>
    /// 设置面板信息
    /// </summary>
	private void setPanelInfo(){
		// The label text follows the level type, matching the two branches of OnClickBack.
		if (GlobalData.GetGameLevelType () != GameLevelType.Free) {
			if (null != labBackInfo)
				labBackInfo.text = "BACK TO LEVEL";
		} else {
			if (null != labBackInfo)
			labBackInfo.text = "BACK TO MENU";
		}
        settingStateShowMusic.SetState(GameData.GetMusicState());
        settingStateShowSound.SetState(GameData.GetSoundState());

        // Each steering button shows its 02 sprite when GetCarSteerInputType returns that button's
        // type, and its 01 sprite otherwise.
        btnSteerButton.normalSprite = PlayerPossessData.GetCarSteerInputType() == CarSteerInputType.UISteerButton ? "Control_arrow02" : "Control_arrow01";
        btnSteerWheel.normalSprite = PlayerPossessData.GetCarSteerInputType() == CarSteerInputType.UISteerWheel ? "Control_wheel02" : "Control_wheel01";
        btnAcceleration.normalSprite = PlayerPossessData.GetCarSteerInputType() == CarSteerInputType.Acceleration ? "Control_gravity02" : "Control_gravity01";
	}
	void OnEnable(){
		// Esc is routed to resume only while the pause panel is enabled.
		m_uiControl.RegisterOnEscListener (OnClickEsc);
	}
	
	void OnDisable(){
		m_uiControl.UnRegisterOnEscListener (OnClickEsc);
	}
	void OnClickEsc(){
		OnClickContinue (null);
	}

    public override void HelpShowFront()
    {
        NGUITools.SetActive(backGround, true);
		Platform.ShowFeatureView ();
		setPanelInfo ();
        base.HelpShowFront();
	}
    public override void HelpHideFront()
    {
        Platform.HideFeatureView();
        NGUITools.SetActive(backGround, false);
        isHideState = true;
    }
    public override void HelpHideBack()
    {
        // Only Back does work here: it records the garage return time, sets the load type to
        // CarShow and loads the main scene. Resume and BackLevel already did their work on click.
        switch (currentButtonType) {
        case UIPauseButtonType.Resume:break;
        case UIPauseButtonType.Back:
			FlashSaleManage.RecordBackGarageTime();
			UIControl.uiControlLoadType=UIControl.UIControlLoadType.CarShow;
			UILoading.LoadScene (SceneLoadingManage.Main, UILoading.LoadingType.Enter);break;
        case UIPauseButtonType.BackLevel:break;
        }
        // Clearing the flag lets the back button respond again on the next pause.
        isHideState = false;
    }
}
