/*
 * Hosts the treasure-chest window with Free and Pay tabs, each a child panel shown through
 * SpecialEffectControl. The static uiTreasureBoxType remembers the last tab, so HelpShowFront
 * refreshes the free panel and then reopens on that tab. The tab handlers switch panels and tab
 * sprites only when the tab actually changes. Exit and Esc close the window and resume the game,
 * and NotEnoughDiamond is the shortage notice the child panels share.
 */
using UnityEngine;

public class UITreasureBox : UISpecialEffectUser
{
    public GameObject otherObject;
    public UIButton btnExit;
    public UIButton btnFree;
    public UIButton btnPay;

    public UITreasureBoxFree m_uiTreasureBoxFree;
    public UITreasureBoxPay m_uiTreasureBoxPay;
    [HideInInspector]
    public UIControl m_uiControl;

    public enum UITreasureBoxType
    {
        Free = 1,
        Pay = 2,
    }
    /// <summary>
    /// Static, so the chosen tab persists across openings of the window.
    /// </summary>
    public static UITreasureBoxType uiTreasureBoxType = UITreasureBoxType.Free;

    void Awake()
    {
        // Child panels reach the Esc registry and createTreasureBoxOpen through this field.
        m_uiControl = gameObject.GetComponentInParent<UIControl>();

        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
        UIEventListener.Get(btnFree.gameObject).onClick += OnClickFree;
        UIEventListener.Get(btnPay.gameObject).onClick += OnClickPay;
    }

    void OnClickExit(GameObject button)
    {
        SpecialEffectControl.SetActive(gameObject, false);
        // Resuming is skipped when no GameControl instance exists.
        if (Singleton<GameControl>.Instance != null)
        {
            Singleton<GameControl>.Instance.setResume();
        }
    }

    void OnClickFree(GameObject button)
    {
        // Clicking the tab already shown does nothing.
        if (uiTreasureBoxType != UITreasureBoxType.Free)
        {
            SpecialEffectControl.SetActive(m_uiTreasureBoxFree.gameObject, true);
            SpecialEffectControl.SetActive(m_uiTreasureBoxPay.gameObject, false);
            uiTreasureBoxType = UITreasureBoxType.Free;

            btnFree.normalSprite = "Tab_Blue";
            btnPay.normalSprite = "Tab_Gray";
        }
    }

    void OnClickPay(GameObject button)
    {
        if (uiTreasureBoxType != UITreasureBoxType.Pay)
        {
            SpecialEffectControl.SetActive(m_uiTreasureBoxFree.gameObject, false);
            SpecialEffectControl.SetActive(m_uiTreasureBoxPay.gameObject, true);
            uiTreasureBoxType = UITreasureBoxType.Pay;

            btnFree.normalSprite = "Tab_Gray";
            btnPay.normalSprite = "Tab_Blue";
        }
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
        OnClickExit(null);
    }

    public void NotEnoughDiamond()
    {
        Debug.Log(" NotEnoughDiamond ");
        Platform.ToastLong("Diamonds Shortage");
    }

    //Super
    public override void HelpHideFront()
    {
        if (otherObject)
        {
            otherObject.SetActive(false);
        }
    }

    public override void HelpShowFront()
    {
        if (otherObject)
        {
            otherObject.SetActive(true);
        }
        // The free panel is refreshed on every opening, whichever tab is restored.
        m_uiTreasureBoxFree.SetInitInfo();

        // A value that is neither Free nor Pay leaves both panels and tab sprites as they were.
        if (uiTreasureBoxType == UITreasureBoxType.Free)
        {
            SpecialEffectControl.SetActive(m_uiTreasureBoxFree.gameObject, true);
            SpecialEffectControl.SetActive(m_uiTreasureBoxPay.gameObject, false);

            btnFree.normalSprite = "Tab_Blue";
            btnPay.normalSprite = "Tab_Gray";
        }
        else if (uiTreasureBoxType == UITreasureBoxType.Pay)
        {
            SpecialEffectControl.SetActive(m_uiTreasureBoxFree.gameObject, false);
            SpecialEffectControl.SetActive(m_uiTreasureBoxPay.gameObject, true);

            btnFree.normalSprite = "Tab_Gray";
            btnPay.normalSprite = "Tab_Blue";
        }
    }

    public override void HelpShowBack()
    {
    }
}
