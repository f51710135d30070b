/*
 * Singleton driving HUD that turns button presses into commands for the bound car and reflects the
 * car's state back onto the buttons. setCarUIInteractive binds a car and caches its input, setting
 * and camera components. The press handlers, click handlers and per-frame Update expect that
 * binding to have been made. Forward and reverse share the lockMove flag, and the view joystick is
 * enabled only while its button is held. The pause button and Esc both go through OnClickPause.
 * The class also switches the mode-specific small-game panels and the minimap on and off.
 */
using UnityEngine;

public partial class UIPlay : Singleton<UIPlay>
{
    /// <summary>
    /// 加速按钮
    /// </summary>
    /// <value> 按钮实体</value>
    public UIButton btnMoveForward;
    /// <summary>
    /// 倒退按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnMoveBack;
    /// <summary>
    /// 手刹按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnHandBrake;
    /// <summary>
    /// 拖车按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnTrailer;
    /// <summary>
    /// 维修按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnRepair;
    /// <summary>
    /// ESP按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnCarESP;
    /// <summary>
    /// TCS按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnCarTC;
    /// <summary>
    /// ABS按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnCarABS;
    /// <summary>
    /// 暂停按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnPause;
    /// <summary>
    /// 灯光按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnForwardLight;
    /// <summary>
    /// 摇杆按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnJoyStick;
    /// <summary>
    /// 摄像机切换按钮
    /// </summary>
    /// <value>按钮实体</value>
    public UIButton btnSwtichCamera;
	/// <summary>
	/// 小游戏界面脚本
	/// </summary>
	public UIPlaySmallGame uiPlaySmallGame;
	/// <summary>
	/// 砸车大赛游戏界面脚本
	/// </summary>
	public UIPlayDestruction uiPlayDestruction;
	/// <summary>
	/// 试玩界面游戏界面脚本
	/// </summary>
	public UIPlayTrial uiPlayTrial;
	/// <summary>
	/// 安全驾驶游戏界面脚本
	/// </summary>
	public UIPlaySafeDriving uiPlaySafeDriving;
    /// <summary>
    /// 小地图界面
    /// </summary>
    public UIPlaySmallMap uiPlaySmallMap;
    /// <summary>
    /// 速度界面
    /// </summary>
    public UIPlaySpeedShow uiPlaySpeedShow;
    /// <summary>
    /// 箱子计时器
    /// </summary>
    public UIPlayTreasureBox uiPlayTreasureBox;
    /// <summary>
    /// 手机加速度计
    /// </summary>
    public UIPlaySteer uiPlaySteer;
	/// <summary>
	/// These state lights come from the child named "state" under each system button. Each is
	/// null-checked before use.
	/// </summary>
	private UISprite carESPState;
	private UISprite carTCSState;
	private UISprite carABSState;

	[HideInInspector]
	public UIJoyStick vision_JoyStick;
	private RenteTor.FullScreenAdsConditions fullScreenAdsConditions;
	/// <summary>
	/// Forward and reverse share this lock. The first pressed button drives, and a press on the
	/// other while it is held is ignored. Releasing either button sends MoveToNull and frees the
	/// lock.
	/// </summary>
	private bool lockMove = false; //锁定输入
	[HideInInspector]
	public CarControl m_carControl;
	[HideInInspector]
	public CarExtremeInputUI m_carExtremeInputUI;
	[HideInInspector]
	public CarSetting m_carSetting;
	[HideInInspector]
	public CarCamera m_carCamera;
	[HideInInspector]
	public UIControl m_uiControl;
	/// <summary>
	/// 初始化
	/// </summary>
	protected override void InitOnAwake(){
		m_uiControl = transform.GetComponentInParent<UIControl>();
        UIEventListener.Get(btnMoveForward.gameObject).onPress += OnPressMoveForward;
        UIEventListener.Get(btnMoveBack.gameObject).onPress += OnPressMoverBack;
        UIEventListener.Get(btnHandBrake.gameObject).onPress += OnPressHandBrake;
		UIEventListener.Get(btnJoyStick.gameObject).onPress += OnPressJoyStick;
		UIEventListener.Get(btnPause.gameObject).onClick += OnClickPause;
        UIEventListener.Get(btnTrailer.gameObject).onClick += OnClickTrailer;
        UIEventListener.Get(btnRepair.gameObject).onClick += OnClickRepair;
        UIEventListener.Get(btnCarESP.gameObject).onClick += OnClickCarESP;
        UIEventListener.Get(btnCarTC.gameObject).onClick += OnClickCarTC;
        UIEventListener.Get(btnCarABS.gameObject).onClick += OnClickCarABS;
        UIEventListener.Get(btnSwtichCamera.gameObject).onClick += OnClickSwitchCamera;
        UIEventListener.Get(btnForwardLight.gameObject).onClick += OnClickForwardLight;
        carESPState = btnCarESP.transform.FindChild("state").transform.GetComponent<UISprite>();
        carTCSState = btnCarTC.transform.FindChild("state").transform.GetComponent<UISprite>();
        carABSState = btnCarABS.transform.FindChild("state").transform.GetComponent<UISprite>();
    }
	void OnEnable(){
		m_uiControl.RegisterOnEscListener (OnClickEsc);
	}
	
	void OnDisable(){
		m_uiControl.UnRegisterOnEscListener (OnClickEsc);
	}
	void OnClickEsc(){
		OnClickPause (null);
	}
	private void Start()
	{
		// The joystick starts disabled, and the button's sprite name is set to "NULL" until the
		// button is pressed.
		vision_JoyStick = btnJoyStick.GetComponent<UIJoyStick>();
		UISprite joyStickSprite = btnJoyStick.GetComponent<UISprite>();
		joyStickSprite.spriteName = "NULL";
        vision_JoyStick.enabled = false;
		// One instance is kept so PauseConditionsMet and PauseDisplayed act on the same object
		// across every pause.
		fullScreenAdsConditions = new RenteTor.FullScreenAdsConditions();
	}
	/// <summary>
	/// 监听加速按钮按下回调
	/// </summary>
	/// <param name="button">按钮对象</param>
    /// <param name="onPress">是否按下</param>
    private void OnPressMoveForward(GameObject button, bool onPress)
    {
        if (onPress == true)
        {
            if (lockMove == false)
            {
                lockMove = true;
                m_carExtremeInputUI.MoveToFront();
            }
        }
        else
        {
            if (lockMove == true)
            {
                lockMove = false;
                m_carExtremeInputUI.MoveToNull();
            }
        }
    }
	/// <summary>
	/// 监听倒车按钮按下回调
	/// </summary>
	/// <param name="button">按钮对象</param>
    /// <param name="onPress">是否按下</param>
	private void OnPressMoverBack(GameObject button,bool onPress)
	{
		if (onPress == true)
		{
            if (lockMove == false)
            {
                lockMove = true;
                m_carExtremeInputUI.MoveToBack();
            }
		}
		else
		{
            if (lockMove == true)
            {
                lockMove = false;
                m_carExtremeInputUI.MoveToNull();
            }
		}
	}
	/// <summary>
	/// 监听手刹按钮按钮回调
	/// </summary>
	/// <param name="button">按钮</param>
    /// <param name="onPress">是否按下</param>
	private void OnPressHandBrake(GameObject button,bool onPress)
	{
		if (onPress == true)
		{
			// The handbrake uses no lock, and its release sends MoveToNull just like the drive
			// buttons do.
			m_carExtremeInputUI.MoveHandBrake ();
		}
		else
		{
			m_carExtremeInputUI.MoveToNull();
		}
	}
	/// <summary>
	/// 监听视野摇杆回调
	/// </summary>
	/// <param name="button">按钮.</param>
    /// <param name="onPress">是否按下</param>
	private void OnPressJoyStick(GameObject button,bool onPress)
	{
		UISprite joyStickSprite = button.GetComponent<UISprite>();
        if (onPress == true)
        {
            // The stick must be enabled before OnPress, because OnPress ignores a disabled stick.
            // OpenLockSelf is then called on the car camera.
            vision_JoyStick.enabled = true;
            vision_JoyStick.OnPress(onPress);
            joyStickSprite.spriteName = "Icon_eye02";
            m_carCamera.OpenLockSelf();
        }
        else
        {
            // The outputs are zeroed before OnPress(false) restarts the spring. Disabling the
            // component stops its LateUpdate but not that coroutine, so the knob still springs
            // home and rewrites the outputs as it moves.
            vision_JoyStick.joyStickPosX = 0;
            vision_JoyStick.joyStickPosY = 0;
            vision_JoyStick.OnPress(onPress);
            vision_JoyStick.enabled = false;
            joyStickSprite.spriteName = "NULL";
            m_carCamera.CloseLockSelf();
        }
	}
    /// <summary>
    /// Pause button clicked (Esc comes here too, with a null button)
    /// </summary>
    private void OnClickPause(GameObject button)
    {
        // The game is paused before the panel is created. A small full-screen ad is shown only
        // when the conditions allow it, and PauseDisplayed then records the display.
        Singleton<GameControl>.Instance.setPause();
        m_uiControl.createPause();
        if (fullScreenAdsConditions.PauseConditionsMet())
        {
            Platform.ShowFullScreenSmall();
            fullScreenAdsConditions.PauseDisplayed();
        }
    }
    /// <summary>
    /// 监听拖车按钮点击回调
    /// </summary>
    private void OnClickTrailer(GameObject button)
    {
        m_carExtremeInputUI.UseTrailer();
    }
    /// <summary>
    /// 监听维修按钮点击回调
    /// </summary>
    private void OnClickRepair(GameObject button)
    {
        m_carExtremeInputUI.UseRepair();
    }
    /// <summary>
    /// 监听ESP按钮点击回调
    /// </summary>
    private void OnClickCarESP(GameObject button)
    {
        // Each system button flips the car's setting and redraws at once, without waiting for
        // Update.
        m_carSetting.setCarESP(!m_carSetting.getCarESP());
        SetCarSystemShow();
    }
    /// <summary>
    /// 监听TC按钮点击回调
    /// </summary>
    private void OnClickCarTC(GameObject button)
    {
        m_carSetting.setCarTC(!m_carSetting.getCarTC());
        SetCarSystemShow();
    }
    /// <summary>
    /// 监听ABS按钮点击回调
    /// </summary>
    private void OnClickCarABS(GameObject button)
    {
        m_carSetting.setCarABS(!m_carSetting.getCarABS());
        SetCarSystemShow();
    }
    /// <summary>
    /// 监听摄像机切换按钮点击回调
    /// </summary>
    private void OnClickSwitchCamera(GameObject button)
    {
        m_carCamera.switchCameraType();
        // The steer panel is notified after the camera type has already changed.
        uiPlaySteer.OnChangeCarSwitchCameraListener();
    }
    /// <summary>
    /// 监听灯光按钮点击回调
    /// </summary>
    private void OnClickForwardLight(GameObject buttnon)
    {
        // The light button shows sprite 01 after the lights are switched on and 02 after they are
        // switched off.
        if (m_carControl.m_carLights.forwardLightsState == CarLights.CarLightState.OFF)
        {
            m_carControl.m_carLights.OpenCarForwardLights();
            btnForwardLight.normalSprite = "Icon_light01";
        }
        else
        {
            m_carControl.m_carLights.CloseCarForwardLights();
            btnForwardLight.normalSprite = "Icon_light02";
        }
    }
    /// <summary>
    /// 心跳
    /// </summary>
    void Update()
    {
        // The state is polled every frame so the lights follow the car's live ABS, ESP and TCS
        // activity.
        SetCarSystemShow();
    }
    /// <summary>
    /// 设置ABS\ESP\TSC的显示状态
    /// </summary>
    private void SetCarSystemShow()
    {
        //btnCarABS
        if (null != carABSState)
        {
            // For each system, the button sprite is 01 when the system is enabled and 02 when
            // disabled. The light is red while the car reports the system active, green when it is
            // enabled but idle, and gray when it is disabled.
            btnCarABS.normalSprite = m_carSetting.getCarABS() ? "Icon_ABS01" : "Icon_ABS02";
            if (m_carSetting.getCarABS() == true)
            {
                carABSState.spriteName = m_carControl.ABSActive == true ? "Light_red" : "Light_green";
            }
            else
            {
                carABSState.spriteName = "Light_gray";
            }
        }
        if (null != carESPState)
        {
            btnCarESP.normalSprite = m_carSetting.getCarESP() ? "Icon_ESP01" : "Icon_ESP02";
            if (m_carSetting.getCarESP() == true)
            {
                carESPState.spriteName = m_carControl.ESPActive == true ? "Light_red" : "Light_green";
            }
            else
            {
                carESPState.spriteName = "Light_gray";
            }
        }

        if (null != carTCSState)
        {
            btnCarTC.normalSprite = m_carSetting.getCarTC() ? "Icon_TC01" : "Icon_TC02";
            if (m_carSetting.getCarTC() == true)
            {
                carTCSState.spriteName = m_carControl.TCSActive == true ? "Light_red" : "Light_green";
            }
            else
            {
                carTCSState.spriteName = "Light_gray";
            }
        }
    }
    /// <summary>
    /// 设置用户交互
    /// </summary>
    /// <param name="carControl">当前控制的游戏对象</param>
    public void setCarUIInteractive(CarControl carControl)
    {
        // A null car is ignored, and the previous binding stays in place.
        if (null == carControl) return;
        m_carControl = carControl;
        // Components are looked up on the car's own transform only, so a missing one leaves its
        // field null.
        m_carExtremeInputUI = m_carControl.transform.GetComponent<CarExtremeInputUI>();
		m_carSetting = m_carControl.transform.GetComponent<CarSetting>();
        m_carCamera = m_carControl.transform.GetComponent<CarCamera>();
        uiPlaySmallMap.InitInfo(m_carControl);
        uiPlaySteer.InitInfo(m_carControl);
        uiPlaySpeedShow.m_carGearDetect = carControl.gameObject.GetComponent<CarGearDetect>();
        // Clearing the lock drops any drive lock left from the previous car, so the new car's
        // first press is accepted.
        lockMove = false;
    }
    /// <summary>
    /// 设置小游戏信息
    /// </summary>
    /// <param name="smallGameInfo">小游戏信息数据</param>
	public void setSmallGameInfo(SmallGameInfoStruct smallGameInfo,bool state){
		uiPlaySmallGame.setSmallGameInfo (smallGameInfo, state);
	}
    /// <summary>
    /// 设置小游戏开启状态
    /// </summary>
	public void setPlaySmallGameType(bool state){
		// Only Destruction, Trial and SafeDriving have a panel here, so other level types change
		// nothing. In SafeDriving, the camera switch button is hidden while the panel is shown.
		switch(GlobalData.GetGameLevelType())
		{
		case GameLevelType.Destruction:
                SpecialEffectControl.SetActive(uiPlayDestruction.gameObject, state);
				break;
		case GameLevelType.Trial:
                SpecialEffectControl.SetActive(uiPlayTrial.gameObject, state);
				break;
		case GameLevelType.SafeDriving:
			NGUITools.SetActive(btnSwtichCamera.gameObject,!state);
                SpecialEffectControl.SetActive(uiPlaySafeDriving.gameObject, state);
				break;
		}
	}
	/// <summary>
	/// 设置UI激活/关闭状态
	/// </summary>
	public void setActive(bool state){
        SpecialEffectControl.SetActive(gameObject, state);
	}
	/// <summary>
	/// 设置小地图显示/关闭状态
	/// </summary>
	public void setSmallMapActive(bool state){
		SpecialEffectControl.SetActive (uiPlaySmallMap.gameObject, state);
	}
}
