/*
 * Confirmation popup for unlocking the selected car's paint color. Confirm asks PlayerCarManage to
 * unlock the color ID taken from the car's WelveVo.Table_UserCar row; success records Success and
 * hides the popup, while failure shows a toast and keeps it open. Exit, Refuse and Esc all record
 * Fail and hide the popup. Once hidden, HelpHideBack reports the result to
 * UILookCar.OnClickColorUnlock.
 */
using UnityEngine;

public class UIColorUnLock : UISpecialEffectUser
{
    public UIButton btnExit;
    public UIButton btnConfirm;
    public UIButton btnRefuse;
    public GameObject other;
    private int unlockGlodNum;

    public enum ColorUnlockState
    {
        Success = 1,
        Fail = 2,
        Null = 3,
    }
    /// <summary>
    /// Starts at 0, which matches no member, and is not reset when the popup is shown, so it holds
    /// the last recorded result.
    /// </summary>
    private ColorUnlockState colorUnlockState;
    private UIControl m_uiControl;
    private UILookCar m_uilookCar;
    void Awake()
    {
        m_uiControl = gameObject.GetComponentInParent<UIControl>();
        // UIControl's uiLookCar object must carry a UILookCar component to receive the result.
        m_uilookCar = m_uiControl.uiLookCar.GetComponent<UILookCar>();
        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
        UIEventListener.Get(btnConfirm.gameObject).onClick += OnClickConfirm;
        UIEventListener.Get(btnRefuse.gameObject).onClick += OnClickExit;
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
    void OnClickExit(GameObject button)
    {
        colorUnlockState = ColorUnlockState.Fail;
        SpecialEffectControl.SetActive(gameObject, false, false);
    }

    void OnClickConfirm(GameObject button)
    {
        if (true == PlayerCarManage.UnlockCarColor(GameData.GetPlayerCarID(), WelveVo.Table_UserCar.QueryRow(GameData.GetPlayerCarID()).carPaintColorID))
        {
            colorUnlockState = ColorUnlockState.Success;
			SpecialEffectControl.SetActive(gameObject,false,false);
			
        }
        else
        {
            // On failure the state is left unchanged and the popup stays open; the toast appears
            // only when a UIControl was found.
            if (null != m_uiControl)
            {
                Platform.ToastLong("Cash Shortage");
                return;
            }
        }
    }
    public override void HelpShowFront()
    {
        NGUITools.SetActive(other, true);
    }
    public override void HelpHideFront()
    {
        NGUITools.SetActive(other, false);
    }
    public override void HelpHideBack()
    {
        // Null does nothing, and any value outside the three members falls to the logging branch.
        switch (colorUnlockState)
        {
            case ColorUnlockState.Success:
                m_uilookCar.OnClickColorUnlock(true);
                break;
            case ColorUnlockState.Fail:
                m_uilookCar.OnClickColorUnlock(false);
                break;
            case ColorUnlockState.Null:
                break;
            default:
                Debug.Log("有毒");
                break;
        }
    }
}
