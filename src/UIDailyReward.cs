/*
 * Shows the reward popup after a draw. setRewardInfo turns one DailyGiftStruct into an "X n" label
 * and a matching icon. The confirm button or Esc hides the popup, and the show and hide hooks
 * toggle the other object.
 */
using UnityEngine;

public class UIDailyReward : UISpecialEffectUser
{
    public UIButton btnConfirm;
    public UISprite sprRewardInfo;
    public UILabel labRewardInfo;
    public GameObject other;

    public UIDailyGift m_uiDailyGift;

    void Awake()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick += OnClickConfirm;
    }

    void OnEnable()
    {
        // Uses the Esc registry held by m_uiDailyGift, so that field must be assigned and
        // UIDailyGift.Awake must have run before this popup is enabled.
        m_uiDailyGift.m_uiControl.RegisterOnEscListener(OnClickEsc);
    }

    void OnDisable()
    {
        m_uiDailyGift.m_uiControl.UnRegisterOnEscListener(OnClickEsc);
    }

    void OnClickEsc()
    {
        OnClickConfirm(null);
    }

    void OnClickConfirm(GameObject button)
    {
        SpecialEffectControl.SetActive(gameObject, false);
    }

    public void setRewardInfo(WelveVo.DailyGiftStruct dailyGift = null)
    {
        string labText = string.Empty;
        string spriteName = string.Empty;
        // The type values count from 1 while the shared sprite arrays start at 0, hence the minus
        // one: a moneyType of 1 picks "Shop_dollar4", 2 picks "Shop_diamond4".
        switch (dailyGift.giftType)
        {
            case GiftType.Money:
                labText = "X " + dailyGift.moneyNum;
                spriteName = UIDailyGift.MoneySpriteNames[((int)dailyGift.moneyType - 1)];
                break;

            case GiftType.CarPoint:
                labText = "X " + dailyGift.carPointNum;
                spriteName = UIDailyGift.CarPointSpriteNames[dailyGift.carPointType - 1];
                break;

            case GiftType.TechnologyPoint:
                labText = "X " + dailyGift.technologyPointNum;
                spriteName = UIDailyGift.TechnologyPointSpriteNames[((int)dailyGift.technologyPointType - 1)];
                break;

            // Any other gift type leaves both the text and the sprite name empty.
            default:
                Debug.Log("What UITreasureBoxOpen????");
                break;
        }
        labRewardInfo.text = labText;
        sprRewardInfo.spriteName = spriteName;
        // Resizes the widget to the chosen icon's native pixel size.
        sprRewardInfo.MakePixelPerfect();
    }

    //Super
    public override void HelpShowFront()
    {
        NGUITools.SetActive(other.gameObject, true);
    }

    public override void HelpShowBack()
    {
    }

    public override void HelpHideFront()
    {
        NGUITools.SetActive(other.gameObject, false);
    }

    public override void HelpHideBack()
    {
    }
}
