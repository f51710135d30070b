/*
 * Settings popover that toggles music, sound and notifications and opens a credits sub-panel. Each
 * toggle flips the stored state and then reads it back into its SettingStateShow, so the icon
 * reflects what was stored. HelpShowFront closes credits and refreshes all three icons on every
 * showing. m_uiMain must be assigned in the inspector, because OnEnable reaches UIControl through
 * it and nothing here looks it up.
 */
using UnityEngine;

public class UIMainSetting : UISpecialEffectUser
{
	public UIButton btnMusic;
	public UIButton btnSound;
	public UIButton btnNotily;
	public UIButton btnCredits;
	
	public SettingStateShow settingStateShowMusic;
	public SettingStateShow settingStateShowSound;
	public SettingStateShow settingStateShowNotily;
	
	public GameObject uiCredits;
	
	public UIMain m_uiMain;

	void Awake()
	{
		UIEventListener.Get(btnCredits.gameObject).onClick += OnClickCredits;
		UIEventListener.Get(btnMusic.gameObject).onClick += OnClickMusic;
		UIEventListener.Get(btnSound.gameObject).onClick += OnClickSound;
		UIEventListener.Get(btnNotily.gameObject).onClick += OnClickNotily;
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
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	void OnClickMusic(GameObject button)
	{
		GameData.SetMusicState(!GameData.GetMusicState());
		settingStateShowMusic.SetState(GameData.GetMusicState());
	}
	
	void OnClickSound(GameObject button)
	{
		GameData.SetSoundState(!GameData.GetSoundState());
		settingStateShowSound.SetState(GameData.GetSoundState());
	}
	
	void OnClickNotily(GameObject button)
	{
		Platform.SetNotificationStatus(!Platform.IsNotificationOn());
		settingStateShowNotily.SetState(Platform.IsNotificationOn());
	}
	
	void OnClickCredits(GameObject button)
	{
		// Each press flips the credits panel between open and closed.
		if(uiCredits.gameObject.activeSelf)
		{
			SpecialEffectControl.SetActive(uiCredits.gameObject,false);
		}
		else
		{
			SpecialEffectControl.SetActive(uiCredits.gameObject,true);
		}
	}
		
	void setPanelInfo()
	{
		// Credits is switched off directly here, so every showing starts on the settings view.
		NGUITools.SetActive(uiCredits,false);
		settingStateShowMusic.SetState(GameData.GetMusicState());
		settingStateShowSound.SetState(GameData.GetSoundState());
		settingStateShowNotily.SetState(Platform.IsNotificationOn());
	}
	
	public override void HelpShowFront()
	{
		setPanelInfo();
	}
	
	public override void HelpShowBack()
	{
		
	}
	
	public override void HelpHideFront()
	{
		// Credits is closed along with the popover so it is not left open for the next showing.
		SpecialEffectControl.SetActive(uiCredits,false);
	}
	
	public override void HelpHideBack()
	{
		
	}
}
