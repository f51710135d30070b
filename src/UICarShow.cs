/*
 * Runs the garage car screen. Last and Next cycle the selected car ID stored in GameData, and the
 * purchase buttons spend gold, diamonds or car points. UpdateCarShow then redraws the car model,
 * the lock display, the stats and the start button. Buttons that leave the screen store their
 * choice in currentButtonType and hide the panel; HelpHideFront then moves the camera, and
 * HelpHideBack asks UIControl for the next screen. Awake also builds the achievement rows in
 * advance, and the Esc and car point listeners exist only while the screen is enabled.
 */
using UnityEngine;

public class UICarShow : UISpecialEffectUser
{
	public UIButton btnStart;
	public UIButton btnBack;
	public UIButton btnNext;
	public UIButton btnLast;
	public UIButton btnAchievement;
	public UIButton btnLookCar;
	public UIButton btnPurchaseGold;
	public UIButton btnPurchaseCarPoint;
	public UIButton btnUpgrade;
	public UIButton btnCar_02;
	public CarDataShow carDataShow;
	public CarLockShow carLockShow;
	
	private CamUICar m_camUICar;
	[HideInInspector]
	public UIControl m_uiControl;
	public UIGetNewCar m_uiGetNewCar;
	private ScrollViewControl m_scrollViewControl;
	
	private enum UICarShowButtonType
	{
		Start=1,
		Back=2,
		LookCar=3,
		Achievement=4,
	}

	/// <summary>
	/// Start is the initial value; OnClickStart does not change it, because it calls
	/// createStartGame directly instead of hiding the panel.
	/// </summary>
	private UICarShowButtonType currentButtonType = UICarShowButtonType.Start;

	
	void  Awake ()
	{
		m_uiControl = transform.GetComponentInParent<UIControl>();
		m_scrollViewControl = gameObject.GetComponentInChildren<ScrollViewControl>();
		
		//存储成就数据
		m_uiControl.uiAchievement.GetComponent<UIAchievement>().CreateAchevementSingles();	
		// The camera controller is found through the main camera tag, so that object must carry a
		// CamUICar component.
		m_camUICar = GameObject.FindGameObjectWithTag(TagManage.MainCamera).GetComponent<CamUICar>();
		UIEventListener.Get(btnStart.gameObject).onClick += OnClickStart;
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
		UIEventListener.Get(btnLast.gameObject).onClick += OnClickLast;
		UIEventListener.Get(btnNext.gameObject).onClick += OnClickNext;
		UIEventListener.Get(btnLookCar.gameObject).onClick += OnClickLookCar;
		UIEventListener.Get(btnAchievement.gameObject).onClick += OnClickAchievement;
		UIEventListener.Get(btnPurchaseGold.gameObject).onClick += OnClickPurchaseGold;
		UIEventListener.Get(btnPurchaseCarPoint.gameObject).onClick += OnClickPurchaseCarPoint;
		UIEventListener.Get(btnUpgrade.gameObject).onClick += OnClickUpgrade;
	}

	void OnClickStart (GameObject button)
	{
		
		
		// Starting is allowed only when the selected car's purchaseState is non-zero, the same
		// condition UpdateCarShow uses to enable btnStart.
		if (WelveVo.Table_UserCar.QueryRow(GameData.GetPlayerCarID()).purchaseState!=0&&null!=m_uiControl)
		{
			
			
			m_uiControl.createStartGame();
		}
	}
	void  OnClickBack (GameObject button)
	{
		currentButtonType = UICarShowButtonType.Back;
		SpecialEffectControl.SetActive(gameObject, false,false);
	}
	void  OnClickLast (GameObject button)
	{
		// Car IDs run from 1 to MAX_CAR_COUNT, and stepping back from 1 wraps to the last car;
		// with 10 cars, ID 1 goes to 10.
		int carID = GameData.GetPlayerCarID() - 1;
		if (carID < 1)
		{
			carID = GameData.MAX_CAR_COUNT;
		}
		GameData.SetPlayerCarID(carID);
		// Scroll view items are counted from 0, so car ID n selects item n-1.
		m_scrollViewControl.setCurrentItem(GameData.GetPlayerCarID() - 1);
		UpdateCarShow();
	}
	void  OnClickNext (GameObject button)
	{
		// Stepping forward past MAX_CAR_COUNT wraps back to ID 1.
		int carID = GameData.GetPlayerCarID() + 1;
		if (carID >GameData.MAX_CAR_COUNT)
		{
			carID = 1;
		}
		GameData.SetPlayerCarID(carID);
		m_scrollViewControl.setCurrentItem(GameData.GetPlayerCarID() - 1);
		UpdateCarShow();
	}
	void  OnClickLookCar (GameObject button)
	{
		currentButtonType = UICarShowButtonType.LookCar;
		SpecialEffectControl.SetActive(gameObject, false,false);
	}
	void  OnClickAchievement (GameObject button)
	{
		currentButtonType = UICarShowButtonType.Achievement;
		SpecialEffectControl.SetActive(gameObject, false,false);
	}
	
	void OnClickUpgrade (GameObject button)
	{
		m_uiControl.createCarUpgrade();
	}
	void OnClickPurchaseGold (GameObject button)
	{
		int tempInt;
		// The result code is handled as follows: 0 shows the new car reward, 1 and 2 toast and
		// open the shop on the gold or diamond tab, and 3 is only logged.
		tempInt = PlayerCarManage.PurchaseCarOfMoney (GameData.GetPlayerCarID ());
		if (0 == tempInt)
		{
			m_uiGetNewCar.setRewardInfo (GameData.GetPlayerCarID ());
			SpecialEffectControl.SetActive(m_uiGetNewCar.gameObject, true,false);
		} 
		else if (1 == tempInt)
		{
			// The static moneyType is set before createShop so that the shop opens on the currency
			// that ran short.
			UIShop.moneyType=MoneyType.Gold;
			Platform.ToastLong ("Cash Shortage");
			m_uiControl.createShop ();
		}
		else if (2 == tempInt)
		{
			 UIShop.moneyType=MoneyType.Diamond;
			Platform.ToastLong ("Diamonds Shortage");
			m_uiControl.createShop ();
		}
		else if (3 == tempInt)
		{
			Debug.Log ("有毒");
		}
		
		// Redraws after every outcome, so the lock display, stats and start button match the
		// purchase result.
		UpdateCarShow ();
		
		
	}
	
	
	void OnClickPurchaseCarPoint (GameObject button)
	{
		if (true == PlayerCarManage.PurchaseCarOfCarPoint (GameData.GetPlayerCarID ()))
		{
			m_uiGetNewCar.setRewardInfo (GameData.GetPlayerCarID ());
			SpecialEffectControl.SetActive(m_uiGetNewCar.gameObject, true,false);
		} 
		else
		{
			// When the car point purchase fails, the treasure box screen opens in Pay mode
			// instead.
			UITreasureBox.uiTreasureBoxType = UITreasureBox.UITreasureBoxType.Pay;
			m_uiControl.createTreasureBox ();
		};
		
		UpdateCarShow ();
	}
	
	
	
	void OnEnable ()
	{
		m_uiControl.RegisterOnEscListener(OnClickEsc);
		PlayerPossessData.RegisterOnCarPointChangeListener (OnCarPointChangeListener);
	}
	void OnDisable ()
	{
		m_uiControl.UnRegisterOnEscListener(OnClickEsc);
		PlayerPossessData.UnRegisterOnCarPointChangeListener (OnCarPointChangeListener);
	}

	void OnClickEsc ()
	{
		OnClickBack(null);
	}

	
	public void  UpdateCarShow ()
	{
		Singleton<ShowCarControl>.Instance.ShowCurrentPlayerCar();
		
		carLockShow.SetInfo ();
		carDataShow.SetInfo (GameData.GetPlayerCarID ());
		
		// The start button is enabled exactly when purchaseState is non-zero, which matches the
		// check in OnClickStart.
		btnStart.isEnabled = ! (WelveVo.Table_UserCar.QueryRow (GameData.GetPlayerCarID ()).purchaseState == 0);
	}
 
	
	public override void  HelpHideFront ()
	{
		// Runs as the panel starts hiding and moves the camera for the chosen button; Achievement
		// leaves the camera where it is.
		switch (currentButtonType)
		{
		case UICarShowButtonType.Start:
			m_camUICar.EnterChangeMap ();
			break;
		case UICarShowButtonType.Back:
			m_camUICar.EnterMain ();
			break;
		case UICarShowButtonType.LookCar:
			m_camUICar.EnterLookCar();
			break;
		case UICarShowButtonType.Achievement:
			break;

			
		}
	}
	
	public override void  HelpHideBack ()
	{
		// Runs after hiding has finished and has UIControl build the next screen; Start builds
		// nothing here.
		switch (currentButtonType)
		{
		case UICarShowButtonType.Start:
			break;
		case UICarShowButtonType.Back:
			m_uiControl.createMain ();

			break;
		case UICarShowButtonType.LookCar:
			m_uiControl.createLookCar();

			break;
		case UICarShowButtonType.Achievement:
			m_uiControl.createAchievement();
			
			break;
		}
	}
	
	
	
	public override void  HelpShowFront ()
	{
		Singleton<ShowCarControl>.Instance.ShowCurrentPlayerCar();
		m_camUICar.EnterCarShowUI();
		
	}
	

	public override void  HelpShowBack ()
	{
		
		// Syncs the scroll view with the stored car ID each time the screen appears; car ID n maps
		// to item n-1.
		m_scrollViewControl.setCurrentItem(GameData.GetPlayerCarID() - 1);
		
		
		// The flash sale popup is created only while the sale is unfinished and IsPopFlashSale is
		// true, and EmptyBackGarageTime is called right after it is created.
		if (! FlashSaleManage.ISFinishFlashSale () && FlashSaleManage.IsPopFlashSale ())
		{
			m_uiControl.createFlashSale ();
			FlashSaleManage.EmptyBackGarageTime();
		}
	}
	
	void OnCarPointChangeListener ()
	{
		// A car point change redraws only the stat display.
		carDataShow.SetInfo (GameData.GetPlayerCarID ());
	}
	

}
