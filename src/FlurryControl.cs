/*
 * Turns game events into analytics records. Each private handler is subscribed to an event on
 * another manager or UI class, and it forwards a title, a name ID and one or two integer values to
 * FlurryManage.FlurryRecord, which formats and sends them. The tutorial and the two one-time
 * "Efficiency" milestone listeners are wired in InitAwake, and only while their PlayerPrefs flag
 * key is absent. All other listeners are wired in Start, and OnDestroy removes every handler,
 * including the conditional ones. The only state kept here is useTrailerCount, which links the
 * small-game start, trailer and finish events.
 */
using UnityEngine;

/// <summary>
/// 监听游戏事件并记录Flurry
/// </summary>
public class FlurryControl : SingletonDontDestroy<FlurryControl>
{
    /// <summary>
    /// 小游戏中使用拖车的次数
    /// </summary>
    private int useTrailerCount;

    /// <summary>
    /// A flag key is written only after its milestone has been recorded. When the key already
    /// exists, the listener that detects that milestone is not subscribed for this session at all.
    /// </summary>
    protected override void InitAwake()
    {
        // Both tutorial classes feed the same handler, so guide steps from the UI tutorial and the
        // scene tutorial all land under one Guide/Process event.
        TutorialUIControl.RegisterOnCompleteTutorialListener(OnGuideStepCompletionListener);
        TutorialScenelControl.RegisterOnCompleteTutorialListener(OnGuideStepCompletionListener);
        if (!PlayerPrefs.HasKey("Efficiency_Buy_Car_Again"))
        {
            PlayerCarManage.RegisterOnSuccessPurchaseCarListener(OnPurchaseCarListener_Guide);
        }
        if (!PlayerPrefs.HasKey("Efficiency_Can_Buy_Car_Again"))
        {
            // Money changes and car-point changes both trigger the same affordability scan in
            // OnMoneyAndCarPointChange, since either can make a car affordable.
            PlayerPossessData.RegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
            PlayerPossessData.RegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
        }
    }

    /// <summary>
    /// These subscriptions stay active until OnDestroy removes them. Each handler maps one event to
    /// one or two records.
    /// </summary>
    private void Start()
    {
        TreasureBoxManage.RegisterOnGetTreasureBoxListener(OnGetTreasureBoxListener);
        TreasureBoxManage.RegisterOnOpenTreasureBoxListener(OnOpenTreasureBoxListener);
        UIDailyGift.RegisterOnLuckDrawClickAction(OnLuckDrawListener);
        SmallGameControl.RegisterOnSmallGameEnterListener(OnSmallGameEnterListener);
        SmallGameControl.RegisterOnSmallGameStartListener(OnSmallGameStartListener);
        SmallGameControl.RegisterOnSmallGameCompleteListener(OnSmallGameFinishListener);
        CarTrigger.RegisterOnTrialUseTrailerListener(OnTrialUseTrailer);
        ShopManage.RegisterOnMoneyPurchaseListener(OnPurchaseMoneyListener);
        // The flash-sale purchase event also has OnLTO_SuccessListener subscribed below. One
        // purchase therefore yields both a Charge/Package_Buy record with the sale ID and an
        // LTO/LTO_Success record.
        FlashSaleManage.RegisterOnPurchaseFlashSaleListener(OnPurchaseFlashSaleListener);
        PlayerCarManage.RegisterOnSuccessPurchaseCarListener(OnPurchaseCarListener);
        PlayerCarManage.RegisterOnSuccessLevelUpCarListener(OnLevelupCarSystemListener);
        UIMainFlashSale.RegisterOnLTO_ShowAction(OnLTO_ShowListener);
        UIMainFlashSale.RegisterOnLTO_BuyAction(OnLTO_BuyListener);
        FlashSaleManage.RegisterOnPurchaseFlashSaleListener(OnLTO_SuccessListener);
        UIMoreGame.RegisterOnMoreGameClickAction(OnMoreGameClickListener);
        DailyBonusManage.RegisterOnGetDailyBonusRewardListener(OnDailyBonusClickListener);
        // The three ad callbacks pass distinct Ads_Show values 1, 2 and 3, which FlurryRecordView
        // turns into ad labels.
        Platform.Instance.RegisterFullScreenExitClosedListener(OnAds_OurListener);
        Platform.Instance.RegisterAdmobFullScreenExitClosedListener(OnAds_OtherListener);
        Platform.Instance.RegisterOnUnityAdsCallBackListener(OnAds_MovieListener);
    }

    /// <summary>
    /// Unregistration mirrors both InitAwake and Start, and it runs before the base class's
    /// OnDestroy.
    /// </summary>
    protected override void OnDestroy()
    {
        TreasureBoxManage.UnRegisterOnGetTreasureBoxListener(OnGetTreasureBoxListener);
        TreasureBoxManage.UnRegisterOnOpenTreasureBoxListener(OnOpenTreasureBoxListener);
        UIDailyGift.UnRegisterOnLuckDrawClickAction(OnLuckDrawListener);
        SmallGameControl.UnRegisterOnSmallGameEnterListener(OnSmallGameEnterListener);
        SmallGameControl.UnRegisterOnSmallGameStartListener(OnSmallGameStartListener);
        SmallGameControl.UnRegisterOnSmallGameCompleteListener(OnSmallGameFinishListener);
        CarTrigger.UnRegisterOnTrialUseTrailerListener(OnTrialUseTrailer);
        ShopManage.UnRegisterOnMoneyPurchaseListener(OnPurchaseMoneyListener);
        FlashSaleManage.UnRegisterOnPurchaseFlashSaleListener(OnPurchaseFlashSaleListener);
        PlayerCarManage.UnRegisterOnSuccessPurchaseCarListener(OnPurchaseCarListener);
        PlayerCarManage.UnRegisterOnSuccessLevelUpCarListener(OnLevelupCarSystemListener);
        UIMainFlashSale.UnRegisterOnLTO_ShowAction(OnLTO_ShowListener);
        UIMainFlashSale.UnRegisterOnLTO_BuyAction(OnLTO_BuyListener);
        FlashSaleManage.UnRegisterOnPurchaseFlashSaleListener(OnLTO_SuccessListener);
        UIMoreGame.UnRegisterOnMoreGameClickAction(OnMoreGameClickListener);
        DailyBonusManage.UnRegisterOnGetDailyBonusRewardListener(OnDailyBonusClickListener);
        Platform.Instance.UnRegisterFullScreenExitClosedListener(OnAds_OurListener);
        Platform.Instance.UnRegisterAdmobFullScreenExitClosedListener(OnAds_OtherListener);
        Platform.Instance.UnRegisterOnUnityAdsCallBackListener(OnAds_MovieListener);
        TutorialUIControl.UnRegisterOnCompleteTutorialListener(OnGuideStepCompletionListener);
        TutorialScenelControl.UnRegisterOnCompleteTutorialListener(OnGuideStepCompletionListener);
        PlayerCarManage.UnRegisterOnSuccessPurchaseCarListener(OnPurchaseCarListener_Guide);
        PlayerPossessData.UnRegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
        PlayerPossessData.UnRegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
        base.OnDestroy();
    }

    #region Bonus
    /// <summary>
    /// Each box pickup produces two Bonus records: one keyed by grade and one keyed by group
    /// number. FlurryRecordBonus formats the group with zero padding, so group 3 becomes
    /// "Group_03".
    /// </summary>
    private void OnGetTreasureBoxListener(TreasureBoxGrade treasureBoxGrade, Vector3 position, int group)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, (int)FlurryBonusNameID.Get_Box_Count, (int)treasureBoxGrade, 0);
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, (int)FlurryBonusNameID.Get_Box_Group, group, 0);
    }

    private void OnOpenTreasureBoxListener(TreasureBoxGrade treasureBoxGrade)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, (int)FlurryBonusNameID.Open_Box_Count, (int)treasureBoxGrade, 0);
    }

    private void OnViewTreasureBoxListener(int group)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, (int)FlurryBonusNameID.View_Box_Group, group, 0);
    }

    /// <summary>
    /// No value is passed because FlurryRecordBonus sends a fixed label for Draw_Bonus_Count.
    /// </summary>
    private void OnLuckDrawListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, (int)FlurryBonusNameID.Draw_Bonus_Count, 0, 0);
    }
    #endregion

    #region SmallGame
    /// <summary>
    /// A null info object is ignored. The small-game type is passed as an int and the level as the
    /// extra value, so type Trial at level 5 is sent as "Trial_5".
    /// </summary>
    private void OnSmallGameEnterListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        if (smallGameInfoStruct == null)
            return;
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, (int)FlurrySmallGameID.Enter_Count, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
    }

    private void OnSmallGameStartListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        if (smallGameInfoStruct == null)
            return;
        // Resetting here scopes the trailer count to one run, so No_Retry_Count reflects only
        // trailer uses since this start. Entering a small game does not reset it.
        useTrailerCount = 0;
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, (int)FlurrySmallGameID.Start_Count, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
    }

    private void OnSmallGameFinishListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        if (smallGameInfoStruct == null)
            return;
        // Finish_Count is always recorded first. OnSmallGameNoRetryListener then adds
        // No_Retry_Count for the same type and level if no trailer was used.
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, (int)FlurrySmallGameID.Finish_Count, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
        OnSmallGameNoRetryListener(smallGameInfoStruct);
    }

    private void OnSmallGameNoRetryListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        // Any trailer use since the last start, meaning a count above 0, suppresses the record.
        if (smallGameInfoStruct == null || useTrailerCount > 0)
            return;
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, (int)FlurrySmallGameID.No_Retry_Count, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
    }

    private void OnTrialUseTrailer()
    {
        // The count is only ever compared against zero, so one use and several uses send the same
        // result.
        useTrailerCount++;
    }
    #endregion

    #region Charge
    /// <summary>
    /// Gold maps to Glod_Buy and Diamond maps to Diamond_Buy, with the pack index as the value;
    /// Diamond index 2 becomes "Diamond_Pack2". Any other money type records nothing.
    /// </summary>
    private void OnPurchaseMoneyListener(MoneyType moneyType, int moneyNum, int moneyIndex)
    {
        if (moneyType == MoneyType.Gold)
        {
            FlurryManage.FlurryRecord(FlurryTitleID.Charge, (int)FlurryChargeNameID.Glod_Buy, moneyIndex, 0);
        }
        if (moneyType == MoneyType.Diamond)
        {
            FlurryManage.FlurryRecord(FlurryTitleID.Charge, (int)FlurryChargeNameID.Diamond_Buy, moneyIndex, 0);
        }
    }

    private void OnPurchaseFlashSaleListener(int flashSaleID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Charge, (int)FlurryChargeNameID.Package_Buy, flashSaleID, 0);
    }
    #endregion

    #region Store
    /// <summary>
    /// The car ID goes unchanged into the value "Car_&lt;id&gt;".
    /// </summary>
    private void OnPurchaseCarListener(int carID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Store, (int)FlurryStoreNameID.Car_Purchase, carID, 0);
    }

    /// <summary>
    /// Each upgrade type selects its own Store name ID. The car ID and grade become, for example,
    /// "Car_4_Lv_2" for car 4 at grade 2. Any other technology type is only logged to the console
    /// and nothing is sent.
    /// </summary>
    private void OnLevelupCarSystemListener(TechnologyPointType technologyPointType, int carID, int grade)
    {
        switch (technologyPointType)
        {
            case TechnologyPointType.Power:
                FlurryManage.FlurryRecord(FlurryTitleID.Store, (int)FlurryStoreNameID.Levelup_Power_Purchase, carID, grade);
                break;
            case TechnologyPointType.Control:
                FlurryManage.FlurryRecord(FlurryTitleID.Store, (int)FlurryStoreNameID.Levelup_Control_Purchase, carID, grade);
                break;
            case TechnologyPointType.Brake:
                FlurryManage.FlurryRecord(FlurryTitleID.Store, (int)FlurryStoreNameID.Levelup_Brake_Purchase, carID, grade);
                break;
            default:
                Debug.Log("OnLevelupCarSystemListener 有毒");
                break;
        }
    }
    #endregion

    #region LTO
    private void OnLTO_ShowListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.LTO, (int)FlurryLTONameID.LTO_Show, 0, 0);
    }

    private void OnLTO_BuyListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.LTO, (int)FlurryLTONameID.LTO_Buy, 0, 0);
    }

    /// <summary>
    /// The flash-sale ID is not forwarded, because FlurryRecordLTO builds its value from the name
    /// alone.
    /// </summary>
    private void OnLTO_SuccessListener(int flashSaleID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.LTO, (int)FlurryLTONameID.LTO_Success, 0, 0);
    }
    #endregion

    #region View
    private void OnMoreGameClickListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.MoreGame_Click, 0, 0);
    }

    private void OnDailyBonusClickListener(int dailyBonusID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.Daily_Bonus, dailyBonusID, 0);
    }

    /// <summary>
    /// Each close sends two records: value 1 labels it "Ads_Our" and value 0 counts it under
    /// "Ads_All". OnAds_OtherListener does the same with 2. OnAds_MovieListener sends only 3, so
    /// movie ads do not reach the "Ads_All" total.
    /// </summary>
    private void OnAds_OurListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.Ads_Show, 1, 0);
        FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.Ads_Show, 0, 0);
    }

    private void OnAds_OtherListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.Ads_Show, 2, 0);
        FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.Ads_Show, 0, 0);
    }

    private void OnAds_MovieListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.Ads_Show, 3, 0);
    }
    #endregion

    #region Guide
    /// <summary>
    /// The step ID is a 1-based index into FlurryRecordGuide's table of labels. IDs outside 1 to 12
    /// are dropped there without sending anything.
    /// </summary>
    private void OnGuideStepCompletionListener(int flurryValueID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Guide, (int)FlurryGuideNameID.Process, flurryValueID, 0);
    }

    /// <summary>
    /// Records Efficiency value 2 ("2_Buy_Car_Again") on the first purchase of a car with ID 3 or
    /// higher. It then writes the flag key, so later purchases skip the record in this session and
    /// in later ones. Only the key's presence matters, not the stored 0.
    /// </summary>
    private void OnPurchaseCarListener_Guide(int carID)
    {
        if (!PlayerPrefs.HasKey("Efficiency_Buy_Car_Again") && carID >= 3)
        {
            FlurryManage.FlurryRecord(FlurryTitleID.Guide, (int)FlurryGuideNameID.Efficiency, 2, 0);
            PlayerPrefs.SetInt("Efficiency_Buy_Car_Again", 0);
        }
    }

    /// <summary>
    /// Scans car IDs from 3 up to and including PlayerPossessData.CarTypeCount. For each car it
    /// first compares that car's points with its car-point price, then the player's gold with its
    /// money price from the WelveVo car table. The first affordable car records Efficiency value 1
    /// once, sets the flag and stops the scan. For example, with 8 car types, IDs 3 to 8 are
    /// checked until one passes.
    /// </summary>
    private void OnMoneyAndCarPointChange()
    {
        if (!PlayerPrefs.HasKey("Efficiency_Can_Buy_Car_Again"))
        {
            for (int carID = 3; carID <= PlayerPossessData.CarTypeCount; carID++)
            {
                // The out parameter must be supplied, but its value is not read here.
                bool carTypeState;
                if (PlayerPossessData.GetCarTypePoints(carID, out carTypeState) >= WelveVo.Table_Car.PurchasePriceCarPoint(carID))
                {
                    FlurryManage.FlurryRecord(FlurryTitleID.Guide, (int)FlurryGuideNameID.Efficiency, 1, 0);
                    PlayerPrefs.SetInt("Efficiency_Can_Buy_Car_Again", 0);
                    break;
                }
                if (PlayerPossessData.GetMoneyNum(MoneyType.Gold) >= WelveVo.Table_Car.PurchasePriceMoneyNum(carID))
                {
                    FlurryManage.FlurryRecord(FlurryTitleID.Guide, (int)FlurryGuideNameID.Efficiency, 1, 0);
                    PlayerPrefs.SetInt("Efficiency_Can_Buy_Car_Again", 0);
                    break;
                }
            }
        }
    }
    #endregion
}
