/*
 * Mode chooser that remembers which button closed it and acts on that choice in HelpHideBack.
 * Traffic or free mode stores the scene AI type and loads the current garage's scene, while Exit
 * does nothing. Every button hides the panel through SpecialEffectControl, and Esc counts as Exit.
 */
using UnityEngine;

public class UIStartGame : UISpecialEffectUser
{
	public enum ButtonType
	{
		DriveTraffic = 1,
		DriveFree,
		Exit,
	}
	
	/// <summary>
	/// Starts as Exit, so hiding before any button press loads nothing.
	/// </summary>
	ButtonType currentButtonType = ButtonType.Exit;
	
	public UIButton btnDriveTraffic;
	public UIButton btnDriveFree;
	public UIButton btnExit;
	
	public GameObject other;
	
	UIControl m_uiControl;

	void Awake()
	{
		m_uiControl = this.gameObject.GetComponentInParent<UIControl>();
		
		UIEventListener.Get(btnDriveTraffic.gameObject).onClick += OnClickDriveTraffic;
		UIEventListener.Get(btnDriveFree.gameObject).onClick += OnClickDriveFree;
		UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
	}
	
	void OnEnable()
	{
		// Guarded because GetComponentInParent finds nothing when no parent carries UIControl.
		if(m_uiControl)
		{
			m_uiControl.RegisterOnEscListener(OnClickEsc);
		}
	}
	
	void OnDisable()
	{
		if(m_uiControl)
		{
			m_uiControl.UnRegisterOnEscListener(OnClickEsc);
		}
	}
	
	void OnClickEsc()
	{
		OnClickExit(null);
	}

	void OnClickDriveTraffic ( GameObject button)
	{
		currentButtonType = ButtonType.DriveTraffic;
		
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	void OnClickDriveFree ( GameObject button)
	{
		currentButtonType = ButtonType.DriveFree;
		
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	void OnClickExit(GameObject button)
	{
		currentButtonType = ButtonType.Exit;
		
		SpecialEffectControl.SetActive(this.gameObject,false);
	}

	public override void HelpShowFront()
	{
		// The extra content object is shown and hidden together with the panel.
		NGUITools.SetActive(other,true);
	}
	
	public override void HelpHideFront()
	{
		NGUITools.SetActive(other,false);
	}
	
	
	public override void HelpHideBack()
	{
		switch(currentButtonType)
		{
			case ButtonType.DriveTraffic :
			{
				GlobalData.CurrentSceneAIType = SceneAIType.TrafficMode;
				
				// Both drive modes load the same garage scene with the Enter loading type; only
				// the AI type stored in GlobalData differs.
				UILoading.LoadScene(GarageManage.CurrentGarage.senceName,UILoading.LoadingType.Enter);
				break;
			}
			
			case ButtonType.DriveFree :
			{
				GlobalData.CurrentSceneAIType = SceneAIType.FreeMode;
				
				UILoading.LoadScene(GarageManage.CurrentGarage.senceName,UILoading.LoadingType.Enter);
				break;
			}
			
			case ButtonType.Exit :
			{
				break;
			}
			default :
			{
				Debug.Log("有毒 UIStartGame ");
				break;
			}
		}
	}
}
