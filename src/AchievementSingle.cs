/*
 * Drives one achievement row in a scrolling list. A caller fills it with setDataAchievement,
 * setAchievementState and setCompleteStatus, then calls setAchevementSingleInfo, which turns that
 * shared state into sprite names, label texts and colours. setUIDragScrollView links the row's two
 * drag areas to the list, so dragging over the row or over its button scrolls the list. The reward
 * button is wired in Awake and acts only in the unreceived state: it asks AchievementManage for
 * the reward, moves the row to received, redraws it and plays the shared reward effect.
 */
using UnityEngine;
using static GameData;

/// <summary>
/// UI成就单条信息.
/// </summary>
public class AchievementSingle : MonoBehaviour
{
    /// <summary>
    /// 领取按钮
    /// </summary>
    public UIButton btnReward;    ///< 领取按钮

    public UISprite spr_infoFloor;    ///< 成就信息底图
    public UISprite spr_statusFloor;  ///< 成就状态底图
    
    /// <summary>
    /// UILabel成就信息
    /// </summary>
    public UILabel lab_achevementInfo;

    /// <summary>
    /// UILabel成就状态
    /// </summary>
    public UILabel lab_status;
    public UILabel lab_RrewardInfo;  ///< 奖励信息
    public UISprite spr_rewardSign; ///< 奖励标志

    /// <summary>
    /// Row data. setAchevementSingleInfo does nothing while it is null, and setDataAchievement
    /// never replaces it with null.
    /// </summary>
    public AchievementStruct dataAchievement;
    /// <summary>
    /// 当前的完成状态
    /// </summary>
    public int completeStatus = 0;


    /// <summary>
    /// DragScrollView
    /// </summary>
    public UIDragScrollView m_uiDragScrollView;

    /// <summary>
    /// DragScrollView
    /// </summary>
    public UIDragScrollView m_buttonUIDragScrollView;

    /// <summary>
    /// 成就状态
    /// </summary>
    public AchievementState achevementState = AchievementState.HangInTheAir;

    /// <summary>
    /// 领取了成就的颜色
    /// </summary>
    static Color receivedColor = new Color(112, 112, 112, 255)/255;

    /// <summary>
    /// 不同状态底图的图片名集合
    /// </summary>
    static string[] strFloorSpriteNames = {"Achiev_BgDark","Achiev_BgWhite","Achiev_BgBlue"};

    /// <summary>
    /// 不同状态领取按钮的图片名集合
    /// </summary>
    static string[] strRewardSpriteNames = { "Achiev_BgDark", "Achiev_BgWhite", "Achiev_Button" };

    /// <summary>
    /// 钻石和金币的图片名集合
    /// </summary>
    public static string[] strMoneySpriteNames = { "Money_dollar", "Money_diamond" };

    /// <summary>
    /// 汽车类型成就标志图片名集合
    /// </summary>
    public static string[] strCarPointsSpriteNames = {"Achiev_car01", "Achiev_car02", "Achiev_car03", "Achiev_car04", "Achiev_car05", "Achiev_car06", "Achiev_car07", "Achiev_car08"};

    /// <summary>
    /// 科技类型成就标志图片名集合
    /// </summary>
    public static string[] strTechnologyPointsSpriteNames = {"Achiev_Power", "Achiev_Control", "Achiev_Brake"};

    void Awake()
    {
        // Hooks the click through NGUI's UIEventListener on the button's object, so OnClickReward
        // receives that object as its argument.
        UIEventListener.Get(btnReward.gameObject).onClick += this.OnClickReward;
    }

    /// <summary>
    /// 按下领取成就按钮的回调方法
    /// </summary>
    /// <param name="button">GameObject.</param>
    void OnClickReward(GameObject button)
    {
        // Clicks in any other state are ignored, so a row that is not yet earned or already
        // received cannot claim a reward.
        if (achevementState == AchievementState.Unreceived)
        {
            AchievementManage.GetAchievementReward(dataAchievement.achievementID);
            
            // The state is set before the redraw so that setAchevementSingleInfo picks the
            // received sprites and the grey label colour.
            achevementState = AchievementState.Received;
            
            setAchevementSingleInfo();
            // The effect is optional: without a UIEffect singleton the reward is still granted and
            // the row is still redrawn.
            if(null != Singleton<UIEffect>.Instance)
            {
                // The effect is given this achievement's data first and only then created, so it
                // shows this reward.
                Singleton<UIEffect>.Instance.uiEffectGetShow.SetInfoOfAchievement(dataAchievement);
                Singleton<UIEffect>.Instance.createEffectGetShow();
              
            }
        }
    }

    /// <summary>
    /// 获取单个成就状态的百分比
    /// </summary>
    /// <returns>The status ratio.</returns>
    public float GetStatusRatio()
    {
        // Divides the stored progress by the target from the row data. It reads no live progress,
        // so setCompleteStatus must have been called first.
        return completeStatus / dataAchievement.targetValue;
    }

    /// <summary>
    /// 设置拖动控制
    /// </summary>
    /// <param name="uiScrollView">UIScrollView.</param>
    public void setUIDragScrollView(UIScrollView uiScrollView)
    {
        // Both drag areas point at the same list, so a drag that starts on the text or on the
        // button scrolls it alike.
        m_uiDragScrollView.scrollView = uiScrollView;
        m_buttonUIDragScrollView.scrollView = uiScrollView;
    }

    /// <summary>
    /// 设置数据.
    /// </summary>
    /// <param name="_dataAchievement">Data achievement.</param>
    public void setDataAchievement(AchievementStruct _dataAchievement)
    {
        // A null argument leaves the previous data in place rather than clearing it.
        if (null != _dataAchievement)
        {
            dataAchievement = _dataAchievement;
        }
    }

    /// <summary>
    /// 设置成就当前状态.
    /// </summary>
    /// <param name="_achevementState">Achevement state.</param>
    public void setAchievementState(AchievementState _achevementState)
    {
        // Only stores the state; nothing on screen changes until setAchevementSingleInfo runs.
        achevementState = _achevementState;
    }


    /// <summary>
    /// 设置成就当前完成状态.
    /// </summary>
    /// <param name="_completeStatus">Complete status.</param>
    public void setCompleteStatus(int _completeStatus)
    {
        // Stored progress is shown only while the state is HangInTheAir and only for achievements
        // that are not Detect.
        completeStatus = _completeStatus;
    }


    /// <summary>
    /// 设置一个成就具体信息
    /// </summary>
    public void  setAchevementSingleInfo()
    {
        // Without data there is nothing to show, so the widgets keep whatever they showed before.
        if (null == dataAchievement)
        {
            return;
        }

        string strInfo = string.Empty;

        // The sprite arrays are indexed by the state's integer value minus one, so their three
        // entries match state values 1 to 3.
        spr_infoFloor.spriteName = strFloorSpriteNames[(int)achevementState - 1];
        spr_statusFloor.spriteName = strFloorSpriteNames[(int)achevementState - 1];
        
        btnReward.normalSprite = strRewardSpriteNames[(int)achevementState - 1];
        if (achevementState == AchievementState.Unreceived)
        {
            // Only a claimable row darkens its button when pressed, by 180/255 (about 0.71) per
            // channel. Other states press to plain white, which leaves the sprite untinted.
            btnReward.pressed = new Color(180, 180, 180, 255) / 255;
        }
        else
        {
            btnReward.pressed = Color.white;
        }

        //成就信息组织
        strInfo = dataAchievement.describeInfo;
        lab_achevementInfo.text = strInfo;

        //成就状态组织
        if (dataAchievement.achievementType == AchievementType.Detect)
        {
            // Detect achievements are shown as a single step: 0/1 while HangInTheAir, then 1/1.
            if (achevementState == AchievementState.HangInTheAir)
            {
                strInfo = "0/1";
            }
            else
            {
                strInfo = "1/1";
            }
        }
        else
        {
            if (achevementState == AchievementState.HangInTheAir)
            {


                // Counted achievements show progress against the target through
                // PublicTools.FloatToString. For example, completeStatus 3 and target 10 give 3
                // and 10 joined by a slash.
                strInfo = PublicTools.FloatToString(completeStatus) + "/" + PublicTools.FloatToString(dataAchievement.targetValue);
                
            }
            else
            {
                // Once past HangInTheAir the row shows the target on both sides, e.g. 10/10,
                // whatever completeStatus holds.
                strInfo = PublicTools.FloatToString(dataAchievement.targetValue) + "/" + PublicTools.FloatToString(dataAchievement.targetValue);
            }
        }
        lab_status.text = strInfo;

        //成就奖励组织
        switch (dataAchievement.giftType)
        {
            // The reward text is "X " plus the amount field that belongs to the gift type.
            case GiftType.Money:
                {
                    strInfo = "X " + PublicTools.FloatToString(dataAchievement.moneyNum);
                }
                break;
            case GiftType.CarPoint:
                {
                    strInfo = "X " + PublicTools.FloatToString(dataAchievement.carTypePoints);
                }
                break;
            case GiftType.TechnologyPoint:
                {
                    strInfo = "X " + PublicTools.FloatToString(dataAchievement.technologyPoints);
                }
                break;
        }
        lab_RrewardInfo.text = strInfo;

        //设置字体颜色
        if (achevementState == AchievementState.Received)
        {
            // Received rows are greyed with receivedColor, 112/255 (about 0.44) per channel. Every
            // other state restores white, which matters because a row is redrawn after its state
            // changes.
            lab_achevementInfo.color = receivedColor;
            lab_status.color = receivedColor;
            lab_RrewardInfo.color = receivedColor;
        }
        else
        {
            lab_achevementInfo.color = Color.white;
            lab_status.color = Color.white;
            lab_RrewardInfo.color = Color.white;
        }
        
        switch (dataAchievement.giftType)
        {
            case GiftType.Money:
                {
                    // Reward icons use the same minus-one indexing: money type value 1 picks
                    // "Money_dollar", and car type 3 picks "Achiev_car03".
                    strInfo = strMoneySpriteNames[(int)dataAchievement.moneyType - 1];
                }
                break;
            case GiftType.CarPoint:
                {
                    strInfo = strCarPointsSpriteNames[dataAchievement.carType - 1];
                }
                break;
            case GiftType.TechnologyPoint:
                {
                    strInfo = strTechnologyPointsSpriteNames[(int)dataAchievement.technologyPointType - 1];
                }
                break;
        }
        spr_rewardSign.spriteName = strInfo;
        // Resizes the icon to the native size of the newly chosen sprite.
        spr_rewardSign.MakePixelPerfect();
    }
    

}
