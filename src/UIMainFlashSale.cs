/*
 * Flash sale popover. It shows the one of its three offers whose number FlashSaleManage reports as
 * current, and hides itself when the number is none of 1, 2 or 3. Each buy button first fires the
 * static buy callback, then asks FlashSaleManage to purchase offer 1, 2 or 3. While enabled, it
 * listens for Esc through the parent UIMain's UIControl and for flash sale refreshes, which redraw
 * the offer. The static show and buy actions are shared by all instances, and outside code hooks
 * into them through the Register and UnRegister pairs.
 */
using UnityEngine;

public class UIMainFlashSale : UISpecialEffectUser
{
	public GameObject firstFlashSale;
	public GameObject secondFlashSale;
	public GameObject thirdFlashSale;
	
	public UIButton btnFirst;
	public UIButton btnSecond;
	public UIButton btnThird;
	
	public UIButton btnExit;

	public UIMain m_uiMain;
	
	public static System.Action OnLTO_ShowAction;	//画面显示的时候调用的回调
	public static System.Action OnLTO_BuyAction;	//玩家购买限时时间的时候调用的回调
	
	
	void Awake()
	{
		// An inspector-assigned UIMain is kept; the parent is searched only when none is set.
		if(null == m_uiMain)
		{
			m_uiMain = this.gameObject.GetComponentInParent<UIMain>();
		}
		
		UIEventListener.Get(btnFirst.gameObject).onClick += OnClickFirst;
		UIEventListener.Get(btnSecond.gameObject).onClick += OnClickSecond;
		UIEventListener.Get(btnThird.gameObject).onClick += OnClickThird;
		UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
	}
	
	void OnClickExit(GameObject button)
	{
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	void OnClickFirst(GameObject button)
	{
		// The callback runs before the purchase request, so it fires on every press whatever the
		// purchase returns.
		if(OnLTO_BuyAction != null)
		{
			OnLTO_BuyAction();
		}
		
		FlashSaleManage.PurchaseFlashSale(1);
	}
	
	void OnClickSecond(GameObject button)
	{
		if(OnLTO_BuyAction != null)
		{
			OnLTO_BuyAction();
		}
		
		FlashSaleManage.PurchaseFlashSale(2);
	}
	
	void OnClickThird(GameObject button)
	{
		if(OnLTO_BuyAction != null)
		{
			OnLTO_BuyAction();
		}
		
		FlashSaleManage.PurchaseFlashSale(3);
	}
	
	void SetInfo()
	{
		// All three offers are cleared first, so at most one stays on after the index checks.
		NGUITools.SetActive(firstFlashSale,false);
		NGUITools.SetActive(secondFlashSale,false);
		NGUITools.SetActive(thirdFlashSale,false);
		if(FlashSaleManage.GetCurrentFlashSaleIndex() == 1)
		{
			NGUITools.SetActive(firstFlashSale,true);
		}
		else if (FlashSaleManage.GetCurrentFlashSaleIndex() == 2)
		{
			NGUITools.SetActive(secondFlashSale,true);
		}
		else if (FlashSaleManage.GetCurrentFlashSaleIndex() == 3)
		{
			NGUITools.SetActive(thirdFlashSale,true);
		}
		else 
		{
			// An index outside 1 to 3 switches off the whole popover through NGUITools.
			NGUITools.SetActive(this.gameObject,false);
		}
	}
	
	void OnEnable()
	{
		m_uiMain.m_uiControl.RegisterOnEscListener(OnClickEsc);
		FlashSaleManage.RegisterOnRefreshFlashSaleListener(RefreshFlashSale);
		
		// Fires each time the popover is enabled.
		if(OnLTO_ShowAction != null)
		{
			OnLTO_ShowAction();
		}
	}
	
	void OnDisable()
	{
		m_uiMain.m_uiControl.UnRegisterOnEscListener(OnClickEsc);
		FlashSaleManage.UnRegisterOnRefreshFlashSaleListener(RefreshFlashSale);
	}
	
	void OnClickEsc()
	{
		SpecialEffectControl.SetActive(this.gameObject,false);
	}
	
	public override void HelpShowFront()
	{
		FlashSaleManage.GetRemindTime();
		SetInfo();
	}
	
	void RefreshFlashSale()
	{
		SetInfo();
	}
	
	public static void RegisterOnLTO_ShowAction(System.Action action)
	{
		OnLTO_ShowAction += action;
	}
	
	public static void UnRegisterOnLTO_ShowAction(System.Action action)
	{
		OnLTO_ShowAction -= action;
	}
	
	public static void RegisterOnLTO_BuyAction(System.Action action)
	{
		OnLTO_BuyAction += action;
	}
	
	public static void UnRegisterOnLTO_BuyAction(System.Action action)
	{
		OnLTO_BuyAction -= action;
	}
}
