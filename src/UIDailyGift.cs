/*
 * Drives the daily lucky-draw wheel screen. The draw button is live only while today's gift is
 * still available. A click asks DailyGiftManage for today's result index, spins the wheel to it
 * and locks the gift state, so a second draw is refused. While the wheel spins, isLuckDarwing
 * blocks Back and Esc; checkedShow clears it and opens the UIDailyReward popup for the drawn
 * index. The sprite-name tables here are shared with that popup, and a static event lets other
 * code react to each draw.
 */
using UnityEngine;

public class UIDailyGift : UISpecialEffectUser
{
    public GameObject otherUI;
    public UIButton btnExit;
    public UIButton btnGoodLuck;
    public TweenScale btnTweenScale;
    public SpecialEffectLuckDrawTurn specialEffectLuckDrawTurn;
    public GameObject[] list_obj;

    //状态
    private bool isLuckDarwing;

    public UIDailyReward m_uiDailyReward;
    [HideInInspector]
    public UIControl m_uiControl;

    /// <summary>
    /// Static, so one invocation list is shared by every instance and outlives the screen;
    /// subscribers must remove themselves through UnRegisterOnLuckDrawClickAction.
    /// </summary>
    private static System.Action OnLuckDrawClick;

    //货币
    public static string[] MoneySpriteNames = {
                                "Shop_dollar4",
                                "Shop_diamond4"
                            };
    //科技
    public static string[] TechnologyPointSpriteNames ={
                                "Upgrade_Engine",
                                "Upgrade_Wheel",
                                "Upgrade_Brake"
                            };
    //组件
    public static string[] CarPointSpriteNames ={
                                "CarPoint01",
                                "CarPoint02",
                                "CarPoint03",
                                "CarPoint04",
                                "CarPoint05",
                                "CarPoint06",
                                "CarPoint07",
                                "CarPoint08"
                            };

    public override void HelpShowFront()
    {
        NGUITools.SetActive(otherUI, true);
        RefreshDailyGiftUI();
    }

    public override void HelpHideFront()
    {
        NGUITools.SetActive(otherUI, false);
    }

    void Awake()
    {
        // Set in Awake because OnEnable, which runs after it, registers with it; UIDailyReward
        // also reaches Esc handling through this field.
        m_uiControl = gameObject.GetComponentInParent<UIControl>();
        UIEventListener.Get(btnExit.gameObject).onClick += OnClickBack;
        UIEventListener.Get(btnGoodLuck.gameObject).onClick += OnClickGoodLuck;
    }

    void OnEnable()
    {
        m_uiControl.RegisterOnEscListener(OnClickEsc);

        // The button is live only when some daily gift is still unopened and today's draw has not
        // been used.
        if (!DailyGiftManage.IsOpenAllDailyGift() && DailyGiftManage.GetDailyGiftEnableState())
        {
            btnTweenScale.enabled = true;

            btnGoodLuck.isEnabled = true;
            btnGoodLuck.normalSprite = "Button_orange";
        }
        else
        {
            btnGoodLuck.isEnabled = false;
            btnGoodLuck.normalSprite = "Button_Gray";
        }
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
        // Closing is ignored while the wheel spins, so the result popup cannot be skipped.
        if (!isLuckDarwing)
        {
            SpecialEffectControl.SetActive(gameObject, false);
            Singleton<GameControl>.Instance.setResume();
        }
    }

    void OnClickGoodLuck(GameObject button)
    {
        if (DailyGiftManage.GetDailyGiftEnableState())
        {
            int index = DailyGiftManage.GetTheTimeDailyGift();
            // The result is fixed before the spin starts; the wheel only animates toward that
            // index.
            specialEffectLuckDrawTurn.setEndOptionIndex(index);
            specialEffectLuckDrawTurn.startLuckDraw();

            // The state is used up at once, so a second click, or reopening the screen, finds it
            // disabled and cannot draw again.
            DailyGiftManage.DisableDailyGiftState();
            btnTweenScale.enabled = false;
            // Resetting the scale keeps a pulse tween stopped mid-cycle from leaving the button
            // enlarged or shrunk.
            btnTweenScale.transform.localScale = Vector3.one;

            btnGoodLuck.isEnabled = false;
            btnGoodLuck.normalSprite = "Button_Gray";

            isLuckDarwing = true;

            if(OnLuckDrawClick != null)
            {
                OnLuckDrawClick();
            }
        }
    }

    void RefreshDailyGiftUI()
    {
        specialEffectLuckDrawTurn.Refresh();
        
        if(DailyGiftManage.IsOpenAllDailyGift() || !DailyGiftManage.GetDailyGiftEnableState())
        {
            btnTweenScale.enabled = false;
            btnTweenScale.transform.localScale = Vector3.one;
        }
        else
        {
            btnTweenScale.enabled = true; 
        }
    }

    public void checkedShow(int index)
    {
        // Clearing the flag makes Back and Esc work again; they were blocked since
        // OnClickGoodLuck.
        isLuckDarwing = false;
        m_uiDailyReward.setRewardInfo(DailyGiftManage.MyToDay_DailyGifts(index));
        SpecialEffectControl.SetActive(m_uiDailyReward.gameObject, true);
    }

    public static void RegisterOnLuckDrawClickAction(System.Action action)
    {
        OnLuckDrawClick += action;
    }

    public static void UnRegisterOnLuckDrawClickAction(System.Action action)
    {
        OnLuckDrawClick -= action;
    }
}
