/*
 * Daily bonus popover under UIMain. It borrows the main panel's UIControl for Esc and shows a
 * no-network notice while the device is offline. Its Get button claims the day's reward and hands
 * the reward data to the shared get-effect display.
 */
using UnityEngine;

public class UIMainDailyBonus : UISpecialEffectUser
{
	public UIButton btnExit;
	public UIButton btnGet;

	public GameObject checkNetworkAccess;
	public UIMain m_uiMain;

	void Awake()
	{
		// Replaces any inspector value with the parent UIMain, whose m_uiControl is used for Esc
		// registration.
		m_uiMain = this.gameObject.GetComponentInParent<UIMain>();
		UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
		UIEventListener.Get(btnGet.gameObject).onClick += OnClickGet;
	}
	
	void OnEnable()
	{
		m_uiMain.m_uiControl.RegisterOnEscListener(OnClickEsc);
	}
	
	void OnDisable()
	{
		m_uiMain.m_uiControl.UnRegisterOnEscListener(OnClickEsc);
	}
	
	void OnClickEsc()
	{
		OnClickExit(null);
	}

	void OnClickExit(GameObject button)
	{
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	// Claims today's bonus: the day's reward goes to the balance and is shown; -1 means today's is taken.
	void OnClickGet(GameObject button)
	{
		int bonusCount = Platform.GetBonusCount();
		if(bonusCount == -1)
		{
			return;
		}

		// The reward is requested as bonusCount + 1, so a stored count of 0 asks for entry 1, and
		// the same entry feeds the effect.
		DailyBonusManage.GetDailyBonusReward(bonusCount + 1);
		Platform.SetBonusCount();
		Singleton<UIEffect>.Instance.uiEffectGetShow.SetInfoOfDailyBonus(DailyBonusManage.GetDailyBonusData(bonusCount + 1));
		Singleton<UIEffect>.Instance.createEffectGetShow();
		SpecialEffectControl.SetActive(this.gameObject,false);
	}

	public override void HelpShowFront()
	{
		// The notice object is shown exactly when CheckNetworkAccess returns false.
		SpecialEffectControl.SetActive(checkNetworkAccess,!Platform.CheckNetworkAccess());
	}
}
