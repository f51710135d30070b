/*
 * Main menu panel that owns three popovers: settings, daily bonus and flash sale. Each popover
 * button stores which one it wants and starts ShowPopover. That coroutine hides the other two,
 * waits until they are really inactive, then toggles the chosen one. The show and hide hooks move
 * the main camera between the menu view and the car-show view and reset the popovers. Esc asks
 * UIControl for the exit dialog unless the panel is in its hidden state. The popovers reach the
 * same UIControl through m_uiControl to register their own Esc handlers.
 */
using UnityEngine;
using System.Collections;

public class UIMain : UISpecialEffectUser
{
	public enum UIMainButtonType
	{
		Setting = 1,
		Sale = 2,
		Daily = 3
	}
	
	/// <summary>
	/// Set just before each StartCoroutine call, and read once by ShowPopover when it begins.
	/// </summary>
	private UIMainButtonType currentBottonType;
	
	#region ui
	public UIButton btnStart;
	public UIButton btnSetting;
	public UIButton btnSale;
	public UIButton btnDaily;
	public UIButton btnScreen;
	
	public UIMainSetting m_uiMainSetting;
	public UIMainDailyBonus m_uiMainDailyBonus;
	public UIMainFlashSale m_uiFlashSale;
	#endregion

	/// <summary>
	/// True from HelpHideFront until HelpHideBack; while it is set, Esc does not open the exit
	/// dialog.
	/// </summary>
	bool uiHideState = false;
	CamUICar m_camUICar = null;

	[HideInInspector]public UIControl m_uiControl = null ; //this values is used to remember controll this UImain panel-- in order to register esc event

	void Awake()
	{	
		Debug.Log("UImain-Awake");
		Platform.ShowFullScreenExitSmall();
		m_uiControl = this.transform.GetComponentInParent<UIControl>();
		
		// Needs an object carrying the main-camera tag; without one, this line throws.
		m_camUICar = GameObject.FindGameObjectWithTag(TagManage.MainCamera).GetComponent<CamUICar>();

		UIEventListener.Get(btnStart.gameObject).onClick += OnClickStart;
		UIEventListener.Get(btnSetting.gameObject).onClick += OnClickSetting;
		UIEventListener.Get(btnSale.gameObject).onClick += OnClickSale;
		UIEventListener.Get(btnDaily.gameObject).onClick += OnClickDaily;
		UIEventListener.Get(btnScreen.gameObject).onClick += OnClickScreen;
	}
	
	void OnClickStart(GameObject button)
	{
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	void OnClickSetting(GameObject button)
	{
		currentBottonType = UIMainButtonType.Setting;
		
		this.StartCoroutine(ShowPopover());
	}
	
	void OnClickSale(GameObject button)
	{
		//if is end sale just face to reutrn ,dotn show ui 
		if(FlashSaleManage.ISFinishFlashSale())
		{
			return;
		}
		
		currentBottonType = UIMainButtonType.Sale;
		
		this.StartCoroutine(ShowPopover());
	}
	
	void OnClickDaily(GameObject button)
	{
		currentBottonType = UIMainButtonType.Daily;
		
		this.StartCoroutine(ShowPopover());
	}
	
	void OnClickScreen(GameObject button)
	{
		// Closes all three popovers at once.
		SpecialEffectControl.SetActive(m_uiMainDailyBonus.gameObject,false);
		SpecialEffectControl.SetActive(m_uiMainSetting.gameObject,false);
		SpecialEffectControl.SetActive(m_uiFlashSale.gameObject,false);
	}
	
	void OnEnable()
	{
		m_uiControl.RegisterOnEscListener(OnClickEsc);
	}
	
	void OnDisable()
	{
		m_uiControl.UnRegisterOnEscListener(OnClickEsc);
	}
	
	void OnClickEsc()
	{
		if(!uiHideState)
		{
			m_uiControl.createExit();
		}
	}
	
	IEnumerator ShowPopover()
	{
		switch(currentBottonType)
		{	
			case UIMainButtonType.Setting :
			{
				SpecialEffectControl.SetActive(m_uiMainDailyBonus.gameObject,false);
				SpecialEffectControl.SetActive(m_uiFlashSale.gameObject,false);
				// WaitForSeconds(0) resumes on a later frame. The loop therefore polls once per
				// frame until both hidden popovers report inactive, and only then toggles the
				// chosen one.
				while(m_uiMainDailyBonus.gameObject.activeSelf || m_uiFlashSale.gameObject.activeSelf)
				{
					yield return new WaitForSeconds(0.0f);
				}
				
				// Pressing the same button while its popover is open closes it.
				if(m_uiMainSetting.gameObject.activeSelf)
				{
					SpecialEffectControl.SetActive(m_uiMainSetting.gameObject,false);
				}
				else
				{
					SpecialEffectControl.SetActive(m_uiMainSetting.gameObject,true);
				}
				break;
			}
			
			// Same sequence as Setting, with the daily bonus as the popover being toggled.
			case UIMainButtonType.Daily :
			{
				SpecialEffectControl.SetActive(m_uiMainSetting.gameObject,false);
				SpecialEffectControl.SetActive(m_uiFlashSale.gameObject,false);
				while(m_uiMainSetting.gameObject.activeSelf || m_uiFlashSale.gameObject.activeSelf)
				{
					yield return new WaitForSeconds(0.0f);
				}
				
				if(m_uiMainDailyBonus.gameObject.activeSelf)
				{
					SpecialEffectControl.SetActive(m_uiMainDailyBonus.gameObject,false);
				}
				else
				{
					SpecialEffectControl.SetActive(m_uiMainDailyBonus.gameObject,true);	
				}
				break;
			}
			
			// Same sequence again, with the flash sale as the popover being toggled.
			case UIMainButtonType.Sale :
			{
				SpecialEffectControl.SetActive(m_uiMainSetting.gameObject,false);
				SpecialEffectControl.SetActive(m_uiMainDailyBonus.gameObject,false);
				while(m_uiMainSetting.gameObject.activeSelf || m_uiMainDailyBonus.gameObject.activeSelf)
				{
					yield return new WaitForSeconds(0.0f);
				}
				
				if(m_uiFlashSale.gameObject.activeSelf)
				{
					SpecialEffectControl.SetActive(m_uiFlashSale.gameObject,false);
				}
				else
				{
					SpecialEffectControl.SetActive(m_uiFlashSale.gameObject,true);	
				}
				break;
			}
		}
	}

	public override void HelpHideFront()
	{
		// Marked hidden before the camera moves to the car-show view.
		uiHideState = true;
		
		m_camUICar.EnterCarShowUI();
	}
	
	public override void HelpHideBack()
	{
		uiHideState = false;
		
		m_uiControl.createCarShow();
		
		// These popovers are switched off through NGUITools directly, not through
		// SpecialEffectControl as the buttons do.
		NGUITools.SetActive(m_uiMainSetting.gameObject,false);
		NGUITools.SetActive(m_uiMainDailyBonus.gameObject,false);
		NGUITools.SetActive(m_uiFlashSale.gameObject,false);
	}

	public override void HelpShowFront()
	{
		// Shows the player's current car, then returns the camera to the main view.
		Singleton<ShowCarControl>.Instance.ShowCurrentPlayerCar();
		m_camUICar.EnterMain();
	}

	public override void HelpShowBack()
	{	
		//if have daily bonus and daily bonus is not reward, just try to open dailyBonus ui
		if(Platform.GetBonusCount() != -1 && Platform.CheckNetworkAccess() && !DailyBonusManage.GetRemindRewardState())
		{
			// The remind state is recorded right after opening, so this check does not reopen the
			// popover while that state stays set.
			SpecialEffectControl.SetActive(m_uiMainDailyBonus.gameObject,true);
			DailyBonusManage.RecordRemindRewardState();
		}
	}
	
}
