/*
 * Car-paint viewing panel: picking a colour records it on the player's car and repaints the car.
 * Leaving through Back or Esc works only if the car's recorded colour is unlocked; otherwise
 * UIControl is asked for the colour unlock dialog. OnClickColorUnlock handles that dialog's
 * answer. It keeps the recorded colour when given true, falls back to the last unlocked colour
 * picked here when given false, then repaints and hides the panel. Awake must find a parent
 * UIControl, because OnEnable registers the Esc handler on it.
 */
using UnityEngine;
using WelveVo;

public class UILookCar : UISpecialEffectUser
{
	private enum UILookCarButtonType
	{
		Back=0,
	}
	
	private UILookCarButtonType currentButtonType = UILookCarButtonType.Back;

	#region add new button and drag to here from ui
	public UIButton btnBack;
	public UIButton btnNext;
	public UIButton btnLast;
	#endregion
	
	UIControl m_uiControl;
	ScrollViewCarColor m_scrollViewCarColor;
	
	/// <summary>
	/// Last unlocked colour picked in this panel, starting at 1; OnClickColorUnlock(false) writes
	/// it back.
	/// </summary>
	int unlockPaintColorID = 1;
	
	void Awake()
	{
		m_scrollViewCarColor = this.gameObject.GetComponentInChildren<ScrollViewCarColor>();
		m_uiControl = this.gameObject.GetComponentInParent<UIControl>();
		
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
		UIEventListener.Get(btnLast.gameObject).onClick += OnClickLast;
		UIEventListener.Get(btnNext.gameObject).onClick += OnClickNext;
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
		OnClickBack(null);
	}
	
	void OnClickBack(GameObject button)
	{
		if(Table_UserCarColor.GetCarColorUnlockState(GameData.GetPlayerCarID(),
			 Table_UserCar.QueryRow(GameData.GetPlayerCarID()).carPaintColorID))
		{
			currentButtonType = UILookCarButtonType.Back;
			SpecialEffectControl.SetActive(this.gameObject,false);
		}
		else
		{
			m_uiControl.createColorUnlock();
		}
	}
	
	void OnClickNext(GameObject button)
	{
	}
	
	void OnClickLast(GameObject button)
	{
	}
	
	public void OnClickColorSingle(int paintColorID)
	{
		if(Table_UserCarColor.GetCarColorUnlockState(GameData.GetPlayerCarID(),paintColorID))
		{
			// Locked colours are recorded too, with the last argument false; only unlocked picks
			// move unlockPaintColorID.
			unlockPaintColorID = paintColorID;
			Table_UserCar.RecordPaintColorID(GameData.GetPlayerCarID(),paintColorID,true);
		}
		else
		{
			Table_UserCar.RecordPaintColorID(GameData.GetPlayerCarID(),paintColorID,false);
		}		
		Singleton<CarColorSetting>.Instance.SetPaintColor();
	}
	
	public void OnClickColorUnlock(bool isUnlock)
	{
		if(isUnlock)
		{
			Table_UserCar.RecordPaintColorID(GameData.GetPlayerCarID(),
				Table_UserCar.QueryRow(GameData.GetPlayerCarID()).carPaintColorID,true);
		}
		else
		{
			Table_UserCar.RecordPaintColorID(GameData.GetPlayerCarID(),unlockPaintColorID,true);
		}		
		Singleton<CarColorSetting>.Instance.SetPaintColor();
		SpecialEffectControl.SetActive(this.gameObject,false);
	}

	/// <summary>
	/// Back is the only value currentButtonType ever takes, so this always creates the car show
	/// panel.
	/// </summary>
	public override void HelpHideBack()
	{
		switch (currentButtonType)
		{
		case UILookCarButtonType.Back:
			m_uiControl.createCarShow();
			break;
		}
	}

	public override void HelpHideFront()
	{
		switch (currentButtonType)
		{
		case UILookCarButtonType.Back:
			break;
		}
	}
}
