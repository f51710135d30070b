/*
 * Upgrade panel for the selected car. Each of the three buttons asks PlayerCarManage to level up
 * one system: power, control or brake. On success it redraws the stats through CarUpgradeDataShow
 * and plays the arrow effect for that system. Showing the panel activates other and fills the
 * stats, and hiding deactivates it. While enabled, it listens for Esc and for car point changes,
 * which also redraw the stats.
 */
using UnityEngine;
using CarFactory;

public class UICarUpgrade : UISpecialEffectUser
{
	public UIButton btnExit;
	
	public UIButton btnPowerUpgrade;

	public UIButton btnControlUpgrade;

	public UIButton btnBrakeUpgrade;
	
	public GameObject other;

	private UIControl m_uiControl;
	private CarUpgradeDataShow carUpgradeDataShow;


	
	void Awake ()
	{
		m_uiControl = transform.GetComponentInParent<UIControl>();
		// CarUpgradeDataShow must sit on the same object, since every redraw and arrow effect goes
		// through it.
		carUpgradeDataShow = gameObject.GetComponent<CarUpgradeDataShow>();
		
		
		UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
		UIEventListener.Get(btnPowerUpgrade.gameObject).onClick += OnClickPowerUpgrade;
		UIEventListener.Get(btnControlUpgrade.gameObject).onClick += OnClickControlUpgrade;
		UIEventListener.Get(btnBrakeUpgrade.gameObject).onClick += OnClickBrakeUpgrade;
	}

	void OnEnable ()
	{
		// The Esc listener depends on a UIControl being found in a parent, while the car point
		// listener is registered in every case.
		if (null!=m_uiControl)
		{
			m_uiControl.RegisterOnEscListener(OnClickEsc);
		}
		
		PlayerPossessData.RegisterOnCarPointChangeListener (OnCarPointChangeListener);
		
	}
	void OnDisable ()
	{
		if (null!=m_uiControl)
		{
			m_uiControl.UnRegisterOnEscListener(OnClickEsc);
		}
		
		PlayerPossessData.UnRegisterOnCarPointChangeListener (OnCarPointChangeListener);
		
	}
	
	void OnClickEsc ()
	{
		OnClickExit(null);
	}
	
	
	void OnClickExit (GameObject button)
	{
		// Exiting only hides the panel; HelpHideBack is empty, so no other screen is built
		// afterwards.
		SpecialEffectControl.SetActive(gameObject, false,false);
	}
	
	void OnClickPowerUpgrade (GameObject button)
	{

		// The stats and the arrow effect update only when the level-up call returns true;
		// otherwise the click changes nothing here.
		if (PlayerCarManage.LevelUpCarSyetem (TechnologyPointType.Power, GameData.GetPlayerCarID ()))
		{
			
			SetInfo ();
			
			carUpgradeDataShow.showArrowMove(TechnologyPointType.Power);
			
			
		}
		
	}
	void OnClickControlUpgrade (GameObject button)
	{
		if (PlayerCarManage.LevelUpCarSyetem (TechnologyPointType.Control, GameData.GetPlayerCarID ()))
		{
			SetInfo ();
			
			carUpgradeDataShow.showArrowMove(TechnologyPointType.Control);
		}

	}
	void OnClickBrakeUpgrade (GameObject button)
	{
		
		if (PlayerCarManage.LevelUpCarSyetem (TechnologyPointType.Brake, GameData.GetPlayerCarID ()))
		{
			
			SetInfo ();
			carUpgradeDataShow.showArrowMove(TechnologyPointType.Brake);
		}
		
	}
	
	void  SetInfo ()
	{
		carUpgradeDataShow.setInfo(GameData.GetPlayerCarID ());
	}
	
	
	public override void HelpShowFront ()
	{
		
		
		NGUITools.SetActive(other,true);
		SetInfo();
		
	}
	public override void HelpShowBack ()
	{
		

	}
	public override void HelpHideFront ()
	{
		NGUITools.SetActive(other,false);

	}
	public override void HelpHideBack ()
	{
		
	
	}
	void OnCarPointChangeListener ()
	{
		carUpgradeDataShow.setInfo(GameData.GetPlayerCarID());
	}
}
