/*
 * Quit confirmation popup. Confirm notifies Platform and then quits the application. Back or Esc
 * hides the small full-screen view and the panel. On Android, Platform's full-screen exit closed
 * event is handled like Esc, but only while the popup is enabled.
 */
using UnityEngine;
using CarFactory;

public class UIExit : UISpecialEffectUser 
{
	public UIButton btnBack;
	public UIButton btnConfirm;

	public GameObject other;

	public UIControl m_uiControl;

	public  Camera uiCamera ;

	public SpecialEffectPosition uiSpecialEffectPositionUp;
	
	public SpecialEffectPosition uiSpecialEffectPositionDown;
	
	void Awake ()
	{
		m_uiControl = gameObject.GetComponentInParent<UIControl>();
		
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
		UIEventListener.Get(btnConfirm.gameObject).onClick += OnClickConfirm;
	}

	void OnClickBack (GameObject button)
	{
		Platform.HideFullScreenSmall ();
		SpecialEffectControl.SetActive(gameObject, false,false);
	}
	void OnClickConfirm (GameObject button)
	{
		// Platform is notified before Application.Quit is called.
		Platform.Instance.OnApplicationQuit ();
		Application.Quit();
	}

	void OnEnable ()
	{
		m_uiControl.RegisterOnEscListener(OnClickEsc);
		// Registration and removal both use the same Android check, so every add has a matching
		// remove.
		if (Application.platform==RuntimePlatform.Android) {
			Platform.Instance.RegisterFullScreenExitClosedListener (OnClickEsc);
		}
	}
	void OnDisable ()
	{
		m_uiControl.UnRegisterOnEscListener(OnClickEsc);
	
		if (Application.platform==RuntimePlatform.Android) {
			Platform.Instance.UnRegisterFullScreenExitClosedListener (OnClickEsc);
		}
	}

	void OnClickEsc ()
	{
		OnClickBack(null);
	}

	public override void HelpHideFront ()
	{
		NGUITools.SetActive(other, false);
	}
}
