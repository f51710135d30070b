/*
 * Shop panel with gold and diamond tabs, each holding pack buttons found under that tab's content
 * object. The static moneyType chooses the tab: UIShopEntrance sets it before creating the shop,
 * and the tab buttons flip it along with the tab sprites and the visible content. A pack's number
 * is its position among its tab's buttons plus one, and that number is passed to ShopManage. On a
 * new day's first opening while a flash sale is still running, the shop hides itself, pushes
 * itself onto UIControl's storage and creates the flash sale. HelpHideBack pops a stored popover
 * and shows it again.
 */
using UnityEngine;

public class UIShop : UISpecialEffectUser
{
	public UIButton btnExit;
	public UIButton btnGoldTab;
	public UIButton btnDiamondTab;
	
	public GameObject uiGold;
	public GameObject uiDiamond;
	public GameObject other;
	
	UIControl m_uiControl;
	UIButton[] btnGoldPacks;
	UIButton[] btnDiamondPacks;
	/// <summary>
	/// Static, so it can be set before the shop exists and keeps the last tab between openings.
	/// </summary>
	public static MoneyType moneyType = MoneyType.Gold;

	void Awake()
	{
		m_uiControl = this.gameObject.GetComponentInParent<UIControl>();
		UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
		UIEventListener.Get(btnGoldTab.gameObject).onClick += OnClickGoldTab;
		UIEventListener.Get(btnDiamondTab.gameObject).onClick += OnClickDiamondTab;
		// Passing true includes inactive children, so packs on the hidden tab are found too.
		btnGoldPacks = uiGold.GetComponentsInChildren<UIButton>(true);
		btnDiamondPacks = uiDiamond.GetComponentsInChildren<UIButton>(true);
		foreach(UIButton btnPack in btnGoldPacks)
		{
			UIEventListener.Get(btnPack.gameObject).onClick += OnClickGoldPack;
		}
		foreach(UIButton btnPack in btnDiamondPacks)
		{
			UIEventListener.Get(btnPack.gameObject).onClick += OnClickDiamondPack;
		}
	}
	void OnEnable()
	{
		if(m_uiControl)
		{
			m_uiControl.RegisterOnEscListener(OnClickEsc);
		}
		ShopManage.RegisterOnMoneyPurchaseListener(OnMoneyPurchase);
	}
	
	void OnDisable()
	{
		if(m_uiControl)
		{
			m_uiControl.UnRegisterOnEscListener(OnClickEsc);
		}
		ShopManage.UnRegisterOnMoneyPurchaseListener(OnMoneyPurchase);
	}
	
	void OnClickEsc()
	{
		OnClickExit(null);
	}
	
	void OnClickExit(GameObject button)
	{
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	void OnClickGoldTab(GameObject button)
	{	
		// Acts only when switching tabs, so pressing the active tab changes nothing.
		if(moneyType == MoneyType.Diamond)
		{
			btnGoldTab.normalSprite = "Shop_tab1";
			btnDiamondTab.normalSprite = "Shop_tab2";
			
			NGUITools.SetActive(uiGold,true);
			NGUITools.SetActive(uiDiamond,false);
			
			moneyType = MoneyType.Gold;
		}
	}
	
	void OnClickDiamondTab(GameObject button)
	{
		if(moneyType == MoneyType.Gold)
		{
			btnGoldTab.normalSprite = "Shop_tab2";
			btnDiamondTab.normalSprite = "Shop_tab1";
			
			NGUITools.SetActive(uiGold,false);
			NGUITools.SetActive(uiDiamond,true);
			
			moneyType = MoneyType.Diamond;
		}
	}
	
	void OnClickGoldPack(GameObject button)
	{
		// IndexOf gives the button's 0-based place in the array, so the first gold pack is pack 1.
		// A false result is shown as a diamond shortage toast.
		if(!ShopManage.PurchaseMoney(MoneyType.Gold, System.Array.IndexOf(btnGoldPacks, button.GetComponent<UIButton>()) + 1))
		{
			Platform.ToastLong("Diamonds Shortage");
		}
	}
	
	void OnClickDiamondPack(GameObject button)
	{
		ShopManage.PurchaseMoney(MoneyType.Diamond, System.Array.IndexOf(btnDiamondPacks, button.GetComponent<UIButton>()) + 1);
	}
	
	void setPanelInfo()
	{
		if(moneyType == MoneyType.Gold)
		{
			btnGoldTab.normalSprite = "Shop_tab1";
			btnDiamondTab.normalSprite = "Shop_tab2";
			
			NGUITools.SetActive(uiGold,true);
			NGUITools.SetActive(uiDiamond,false);
		}
		else
		{
			btnGoldTab.normalSprite = "Shop_tab2";
			btnDiamondTab.normalSprite = "Shop_tab1";
			
			NGUITools.SetActive(uiGold,false);
			NGUITools.SetActive(uiDiamond,true);
		}
	}
	
	public override void HelpShowFront()
	{
		if(FlashSaleManage.IsNewDayFristOpenShop() && !FlashSaleManage.ISFinishFlashSale())
		{
			NGUITools.SetActive(this.gameObject,false);
			// The new-day opening is recorded, so the next opening that day shows the shop itself.
			FlashSaleManage.RecordNewDayFristOpenShop();
			m_uiControl.PushStoragePopover(this.gameObject);
			m_uiControl.createFlashSale();
		}
		else
		{
			NGUITools.SetActive(other,true);
			setPanelInfo();
		}
	}
	
	public override void HelpHideFront()
	{
		NGUITools.SetActive(other,false);
	}
	
	public override void HelpHideBack()
	{
		SpecialEffectControl.SetActive(m_uiControl.PopStoragePopover(),true);
    }	
	
	public void OnMoneyPurchase(MoneyType moneyType,int moneyNum, int moneyIndex)
	{
		Singleton<UIEffect>.Instance.uiEffectGetShow.SetInfoOfMoney(moneyType,moneyNum);
		Singleton<UIEffect>.Instance.createEffectGetShow();
	}	
}
