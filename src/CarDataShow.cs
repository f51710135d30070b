/*
 * Fills the car selection panel for one car. SetInfo reads the player's car row and sizes three
 * progress bars for power, control and brake. It then switches between a purchase view, showing a
 * gold or diamond price plus car points owned against points needed, and an owned view showing the
 * car points held. The per-car base rates set where each bar starts before any upgrade.
 */
using UnityEngine;

/// <summary>
/// 赛车选择包含的数据
/// </summary>
public class CarDataShow : MonoBehaviour {

    /// <summary>
    /// 速度等级进度
    /// </summary>
    public UISpriteDynamic sprPowerProgress;

    /// <summary>
    /// 控制等级进度
    /// </summary>
    public UISpriteDynamic sprControlProgress;

    /// <summary>
    /// 刹车等级进度
    /// </summary>
    public UISpriteDynamic sprBrakeProgress;

    /// <summary>
    /// 列表中需要金币数量
    /// </summary>
    public UILabel labPurchaseGoldNum;

    /// <summary>
    /// 列表中需要赛车点数量
    /// </summary>
    public UILabel labPurchaseCarPointNum;

    /// <summary>
    /// 设置中拥有赛车点的数量
    /// </summary>
    public UILabel labCarPointNum;

    /// <summary>
    /// 金币或者钻石 的类型精灵
    /// </summary>
    public UISprite spr_MoneyType;

    /// <summary>
    /// 购买需要扣除时显示的物体
    /// </summary>
    public GameObject purchaseGold;

    /// <summary>
    /// 购买需要扣除时显示的物体
    /// </summary>
    public GameObject purchaseCarPoint;


    /// <summary>
    /// 拥有赛车升级时显示的物体
    /// </summary>
    public GameObject upgrade;


    /// <summary>
    /// 拥有赛车升级时显示符号物体
    /// </summary>
    public GameObject carPoint;

    /// <summary>
    /// 等级进度最大精灵的像素宽度
    /// </summary>
    public float MaxSpriteLength = 100;

    /// <summary>
    /// 小车四个分等级所占百分几的值
    /// </summary>
    public static int[] powerBaseShowRate = { 42, 28, 35, 37, 36, 53, 48, 64 };
    /// <summary>
    /// Like the power rates, these are indexed by car ID minus one, so the eight entries cover car
    /// IDs 1 to 8.
    /// </summary>
    public static int[] controlBaseShowRate = { 28, 33, 30, 48, 49, 37, 52, 44 };
    public static int[] brakeBaseShowRate = { 20, 35, 42, 42, 54, 36, 43, 47 };
    
    /// <summary>
    /// UI显示在赛车选择界面的数据
    /// </summary>
    /// <param name="playerCarID">玩家当前车辆的ID</param>
    public void SetInfo(int playerCarID)
    {
        // A car ID with no row leaves every widget unchanged.
        WelveVo.UserCarStruct dataUserCar = WelveVo.Table_UserCar.QueryRow(playerCarID);
        if (null != dataUserCar)
        {
            // 计算等级显示 
            float ratio = 0;
            float baseHave = 0;

            baseHave = powerBaseShowRate[dataUserCar.carID-1];
            // The bar starts at the car's base percentage, and each grade adds a tenth of the
            // remaining gap, so grade 10 reaches 100%. Example: car 1 has power base 42; at
            // powerGrade 5 the ratio is (42 + 5 × 58 × 0.1) × 0.01 = 0.71, a width of 71 with
            // MaxSpriteLength 100.
            ratio = (baseHave + dataUserCar.powerGrade * (100.0f - baseHave) * 0.1f) * 0.01f;
            // The cast to int truncates, so a ratio of 0.715 at length 100 gives 71 pixels.
            sprPowerProgress.SetWidth((int)(ratio * MaxSpriteLength));

            baseHave = controlBaseShowRate[dataUserCar.carID - 1];
            ratio = (baseHave + dataUserCar.controlGrade * (100.0f - baseHave) * 0.1f) * 0.01f;
            sprControlProgress.SetWidth((int)(ratio * MaxSpriteLength));

            baseHave = brakeBaseShowRate[dataUserCar.carID - 1];
            ratio = (baseHave + dataUserCar.brakeGrade * (100.0f - baseHave) * 0.1f) * 0.01f;
            sprBrakeProgress.SetWidth((int)(ratio * MaxSpriteLength));
            
            //根据状态进行显示
            if (dataUserCar.purchaseState == 0)  // 未购买状态
            {
                NGUITools.SetActive(purchaseGold, true);
                NGUITools.SetActive(purchaseCarPoint, true);
                NGUITools.SetActive(upgrade, false);
                NGUITools.SetActive(carPoint, false);

                // Any money type other than Gold is drawn with the diamond icon.
                spr_MoneyType.spriteName = WelveVo.Table_Car.PurchasePriceMoneyType(dataUserCar.carID) == MoneyType.Gold ? "Money_dollar" : "Money_diamond";
                labPurchaseGoldNum.text = string.Empty + WelveVo.Table_Car.PurchasePriceMoneyNum(dataUserCar.carID);
                
                bool IsMaxLevelValue = true;
                // IsMaxLevelValue is an out argument, so its initial true is always replaced by
                // what GetCarTypePoints sets.
                int carPointNum = PlayerPossessData.GetCarTypePoints(dataUserCar.carID, out IsMaxLevelValue);
                if (IsMaxLevelValue)
                {
                    // At the maximum the label reads "Max" instead of a held/needed count.
                    labPurchaseCarPointNum.text = "Max";
                }
                else
                {
                    // Otherwise it shows points held against points required to buy; for example,
                    // 4 held of 20 needed reads "4/20".
                    labPurchaseCarPointNum.text = carPointNum + "/" + WelveVo.Table_Car.PurchasePriceCarPoint(dataUserCar.carID);
                }
            }
            else
            {
                    // Owned cars hide both price rows and show the upgrade area and the car-point
                    // mark instead.
                    NGUITools.SetActive(purchaseGold, false);
                    NGUITools.SetActive(purchaseCarPoint, false);
                    NGUITools.SetActive(upgrade, true);
                    NGUITools.SetActive(carPoint, true);

                    bool IsMaxLevelValue = true;
                    int carPointNum = PlayerPossessData.GetCarTypePoints(dataUserCar.carID, out IsMaxLevelValue);
                    if (IsMaxLevelValue)
                    {
                        labCarPointNum.text = "Max";
                    }
                    else
                    {
                        labCarPointNum.text = "X " + carPointNum;
                    }

            }

        }
    }
}
