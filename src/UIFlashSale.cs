/*
 * Flash sale popup with three offer variants. SetInfo shows only the variant matching
 * FlashSaleManage's current index and closes the popup when the index is not 1, 2 or 3. Each buy
 * button first fires UIMainFlashSale.OnLTO_BuyAction if it is set, then purchases by that index.
 * While enabled, refresh events from FlashSaleManage re-run SetInfo. After hiding, the object
 * UIControl.PopStoragePopover returns is activated.
 */
using UnityEngine;
using Miscs;
using CarFactory;



public class UIFlashSale : UISpecialEffectUser
{

    public GameObject firstFlashSale;
    public GameObject secondFlashSale;
    public GameObject thirdFlashSale;
    public UIButton btnFirst;
    public UIButton btnSecond;
    public UIButton btnThird;
    public UIButton btnExit;
    public UIControl m_uiControl;

    void Awake()
    {
        m_uiControl = gameObject.GetComponentInParent<UIControl>();
        UIEventListener.Get(btnFirst.gameObject).onClick += OnClickFirst;
        UIEventListener.Get(btnSecond.gameObject).onClick += OnClickSecond;
        UIEventListener.Get(btnThird.gameObject).onClick += OnClickThird;
        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
    }
    void OnClickExit(GameObject button)
    {
        SpecialEffectControl.SetActive(gameObject, false, false);
    }
    void OnClickFirst(GameObject button)
    {
		// The static callback may be unassigned, so it is checked before it is invoked; the
		// purchase goes ahead either way.
		if(UIMainFlashSale.OnLTO_BuyAction!=null)
		{
			UIMainFlashSale.OnLTO_BuyAction();
		}
        FlashSaleManage.PurchaseFlashSale(1);
    }
    void OnClickSecond(GameObject button)
    {
		if(UIMainFlashSale.OnLTO_BuyAction!=null)
		{
			UIMainFlashSale.OnLTO_BuyAction();
		}
        FlashSaleManage.PurchaseFlashSale(2);
    }
    void OnClickThird(GameObject button)
    {
		if(UIMainFlashSale.OnLTO_BuyAction!=null)
		{
			UIMainFlashSale.OnLTO_BuyAction();
		}
        FlashSaleManage.PurchaseFlashSale(3);
    }
    void SetInfo()
    {
        // All three variants are hidden first, so at most one is active afterwards.
        NGUITools.SetActive(firstFlashSale, false);
        NGUITools.SetActive(secondFlashSale, false);
        NGUITools.SetActive(thirdFlashSale, false);
        if (1 == FlashSaleManage.GetCurrentFlashSaleIndex())
        {
            NGUITools.SetActive(firstFlashSale, true);
        }
        else if (2 == FlashSaleManage.GetCurrentFlashSaleIndex())
        {
            NGUITools.SetActive(secondFlashSale, true);
        }
        else if (3 == FlashSaleManage.GetCurrentFlashSaleIndex())
        {
            NGUITools.SetActive(thirdFlashSale, true);
        }
        else
        {
            // An index outside 1 to 3 closes the popup by the same path as Esc.
            OnClickEsc();
        }
    }
    void OnEnable()
    {
		if (null!=m_uiControl)
		{
			m_uiControl.RegisterOnEscListener (OnClickEsc);
		}
        // The refresh listener is kept only while the popup is enabled and is removed in
        // OnDisable.
        FlashSaleManage.RegisterOnRefreshFlashSaleListener(RefreshFlashSale);
		if(UIMainFlashSale.OnLTO_ShowAction!=null)
		{
			UIMainFlashSale.OnLTO_ShowAction();
		}
    }
    void OnDisable()
    {
		if (null!=m_uiControl)
		{
			m_uiControl.UnRegisterOnEscListener (OnClickEsc);
		}
        FlashSaleManage.UnRegisterOnRefreshFlashSaleListener(RefreshFlashSale);
    }

    void OnClickEsc()
    {
        SpecialEffectControl.SetActive(gameObject, false, false);
    }
    void RefreshFlashSale()
    {
        SetInfo();
    }
    public override void HelpShowFront()
    {
        FlashSaleManage.GetRemindTime();
        SetInfo();
    }

    public override void HelpHideBack()
    {
        // Once this popup has hidden, the object that UIControl pops from its stored popovers is
        // activated.
        SpecialEffectControl.SetActive(m_uiControl.PopStoragePopover(), true, false);
    }
}
