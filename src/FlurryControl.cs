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

    protected override void InitAwake()
    {
        TutorialUIControl.RegisterOnCompleteTutorialListener(OnGuideStepCompletionListener);
        TutorialScenelControl.RegisterOnCompleteTutorialListener(OnGuideStepCompletionListener);
        if (!PlayerPrefs.HasKey("Efficiency_Buy_Car_Again"))
        {
            PlayerCarManage.RegisterOnSuccessPurchaseCarListener(OnPurchaseCarListener_Guide);
        }
        if (!PlayerPrefs.HasKey("Efficiency_Can_Buy_Car_Again"))
        {
            PlayerPossessData.RegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
            PlayerPossessData.RegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
        }
    }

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
        FlashSaleManage.RegisterOnPurchaseFlashSaleListener(OnPurchaseFlashSaleListener);
        PlayerCarManage.RegisterOnSuccessPurchaseCarListener(OnPurchaseCarListener);
        PlayerCarManage.RegisterOnSuccessLevelUpCarListener(OnLevelupCarSystemListener);
        UIMainFlashSale.RegisterOnLTO_ShowAction(OnLTO_ShowListener);
        UIMainFlashSale.RegisterOnLTO_BuyAction(OnLTO_BuyListener);
        FlashSaleManage.RegisterOnPurchaseFlashSaleListener(OnLTO_SuccessListener);
        UIMoreGame.RegisterOnMoreGameClickAction(OnMoreGameClickListener);
        DailyBonusManage.RegisterOnGetDailyBonusRewardListener(OnDailyBonusClickListener);
        Platform.Instance.RegisterFullScreenExitClosedListener(OnAds_OurListener);
        Platform.Instance.RegisterAdmobFullScreenExitClosedListener(OnAds_OtherListener);
        Platform.Instance.RegisterOnUnityAdsCallBackListener(OnAds_MovieListener);
    }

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
    private void OnGetTreasureBoxListener(TreasureBoxGrade treasureBoxGrade, Vector3 position, int group)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, 0, (int)treasureBoxGrade, 0);
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, 4, group, 0);
    }

    private void OnOpenTreasureBoxListener(TreasureBoxGrade treasureBoxGrade)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, 1, (int)treasureBoxGrade, 0);
    }

    private void OnViewTreasureBoxListener(int group)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, 3, group, 0);
    }

    private void OnLuckDrawListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Bonus, 2, 0, 0);
    }
    #endregion

    #region SmallGame
    private void OnSmallGameEnterListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        if (smallGameInfoStruct == null)
            return;
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, 1, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
    }

    private void OnSmallGameStartListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        if (smallGameInfoStruct == null)
            return;
        useTrailerCount = 0;
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, 2, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
    }

    private void OnSmallGameFinishListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        if (smallGameInfoStruct == null)
            return;
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, 3, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
        OnSmallGameNoRetryListener(smallGameInfoStruct);
    }

    private void OnSmallGameNoRetryListener(SmallGameInfoStruct smallGameInfoStruct)
    {
        if (smallGameInfoStruct == null || useTrailerCount > 0)
            return;
        FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, 4, (int)smallGameInfoStruct.smallGameType, smallGameInfoStruct.smallGameLevel);
    }

    private void OnTrialUseTrailer()
    {
        useTrailerCount++;
    }
    #endregion

    #region Charge
    private void OnPurchaseMoneyListener(MoneyType moneyType, int moneyNum, int moneyIndex)
    {
        if (moneyType == MoneyType.Gold)
        {
            FlurryManage.FlurryRecord(FlurryTitleID.Charge, 2, moneyIndex, 0);
        }
        if (moneyType == MoneyType.Diamond)
        {
            FlurryManage.FlurryRecord(FlurryTitleID.Charge, 1, moneyIndex, 0);
        }
    }

    private void OnPurchaseFlashSaleListener(int flashSaleID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Charge, 0, flashSaleID, 0);
    }
    #endregion

    #region Store
    private void OnPurchaseCarListener(int carID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Store, 3, carID, 0);
    }

    private void OnLevelupCarSystemListener(TechnologyPointType technologyPointType, int carID, int grade)
    {
        switch (technologyPointType)
        {
            case TechnologyPointType.Power:
                FlurryManage.FlurryRecord(FlurryTitleID.Store, 0, carID, grade);
                break;
            case TechnologyPointType.Control:
                FlurryManage.FlurryRecord(FlurryTitleID.Store, 2, carID, grade);
                break;
            case TechnologyPointType.Brake:
                FlurryManage.FlurryRecord(FlurryTitleID.Store, 1, carID, grade);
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
        FlurryManage.FlurryRecord(FlurryTitleID.LTO, 0, 0, 0);
    }

    private void OnLTO_BuyListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.LTO, 1, 0, 0);
    }

    private void OnLTO_SuccessListener(int flashSaleID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.LTO, 2, 0, 0);
    }
    #endregion

    #region View
    private void OnMoreGameClickListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, 0, 0, 0);
    }

    private void OnDailyBonusClickListener(int dailyBonusID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, 1, dailyBonusID, 0);
    }

    private void OnAds_OurListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, 2, 1, 0);
        FlurryManage.FlurryRecord(FlurryTitleID.View, 2, 0, 0);
    }

    private void OnAds_OtherListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, 2, 2, 0);
        FlurryManage.FlurryRecord(FlurryTitleID.View, 2, 0, 0);
    }

    private void OnAds_MovieListener()
    {
        FlurryManage.FlurryRecord(FlurryTitleID.View, 2, 3, 0);
    }
    #endregion

    #region Guide
    private void OnGuideStepCompletionListener(int flurryValueID)
    {
        FlurryManage.FlurryRecord(FlurryTitleID.Guide, 1, flurryValueID, 0);
    }

    private void OnPurchaseCarListener_Guide(int carID)
    {
        if (!PlayerPrefs.HasKey("Efficiency_Buy_Car_Again") && carID >= 3)
        {
            FlurryManage.FlurryRecord(FlurryTitleID.Guide, 2, 2, 0);
            PlayerPrefs.SetInt("Efficiency_Buy_Car_Again", 0);
        }
    }

    private void OnMoneyAndCarPointChange()
    {
        if (!PlayerPrefs.HasKey("Efficiency_Can_Buy_Car_Again"))
        {
            for (int carID = 3; carID <= PlayerPossessData.CarTypeCount; carID++)
            {
                bool carTypeState;
                if (PlayerPossessData.GetCarTypePoints(carID, out carTypeState) >= WelveVo.Table_Car.PurchasePriceCarPoint(carID))
                {
                    FlurryManage.FlurryRecord(FlurryTitleID.Guide, 2, 1, 0);
                    PlayerPrefs.SetInt("Efficiency_Can_Buy_Car_Again", 0);
                    break;
                }
                if (PlayerPossessData.GetMoneyNum(MoneyType.Gold) >= WelveVo.Table_Car.PurchasePriceMoneyNum(carID))
                {
                    FlurryManage.FlurryRecord(FlurryTitleID.Guide, 2, 1, 0);
                    PlayerPrefs.SetInt("Efficiency_Can_Buy_Car_Again", 0);
                    break;
                }
            }
        }
    }
    #endregion
}
