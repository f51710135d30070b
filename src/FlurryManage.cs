/*
 * Formats analytics events and sends them to the platform layer. FlurryRecord dispatches on the
 * title to one formatter per category, casting the integer name ID to that category's enum. Each
 * formatter uses the title and name enum names as strings and builds a value string from the
 * integer arguments. FlurryRecordMap then logs the triple to the console and passes it to
 * Platform.FlurryLogEventMap. Nothing is stored between calls.
 */
using UnityEngine;

public static class FlurryManage
{
    /// <summary>
    /// Each title must be paired with a name ID from its matching enum, because the int is cast
    /// without any check. Only SmallGame and Store receive extraFlurryValueID. Any other title is
    /// logged and nothing is sent.
    /// </summary>
    public static void FlurryRecord(FlurryTitleID flurryTitleID, int flurryNameID, int flurryValueID = 0, int extraFlurryValueID = 0)
    {
        switch (flurryTitleID)
        {
            case FlurryTitleID.Bonus:
                FlurryRecordBonus((FlurryBonusNameID)flurryNameID, flurryValueID);
                break;
            case FlurryTitleID.SmallGame:
                FlurryRecordSmallGame((FlurrySmallGameID)flurryNameID, flurryValueID, extraFlurryValueID);
                break;
            case FlurryTitleID.Charge:
                FlurryRecordCharge((FlurryChargeNameID)flurryNameID, flurryValueID);
                break;
            case FlurryTitleID.Store:
                FlurryRecordStore((FlurryStoreNameID)flurryNameID, flurryValueID, extraFlurryValueID);
                break;
            case FlurryTitleID.LTO:
                FlurryRecordLTO((FlurryLTONameID)flurryNameID, flurryValueID);
                break;
            case FlurryTitleID.View:
                FlurryRecordView((FlurryViewNameID)flurryNameID, flurryValueID);
                break;
            case FlurryTitleID.Guide:
                FlurryRecordGuide((FlurryGuideNameID)flurryNameID, flurryValueID);
                break;
            default:
                Debug.Log("FlurryRecord 有毒");
                break;
        }
    }

    #region Flurry Record

    /// <summary>
    /// 记录正常游戏中的宝箱事件
    /// </summary>
    private static void FlurryRecordBonus(FlurryBonusNameID flurryBonusNameID, int flurryValueID)
    {
        string titleID = FlurryTitleID.Bonus.ToString();
        string nameID = flurryBonusNameID.ToString();
        string value = string.Empty;
        switch (flurryBonusNameID)
        {
            // For box counts the value is the grade enum's name, obtained by casting the int back
            // to TreasureBoxGrade.
            case FlurryBonusNameID.Get_Box_Count:
            case FlurryBonusNameID.Open_Box_Count:
                value = ((TreasureBoxGrade)flurryValueID).ToString();
                break;
            case FlurryBonusNameID.View_Box_Group:
            case FlurryBonusNameID.Get_Box_Group:
                // The group is zero-padded to two digits: 3 becomes "Group_03" and 12 stays
                // "Group_12".
                value = "Group_" + string.Format("{0:00}", flurryValueID);
                break;
            case FlurryBonusNameID.Draw_Bonus_Count:
                value = "LuckDraw_Value";
                break;
            // Any other name still reaches FlurryRecordMap, with an empty value.
            default:
                break;
        }
        FlurryRecordMap(titleID, nameID, value);
    }

    /// <summary>
    /// 记录小游戏事件
    /// </summary>
    private static void FlurryRecordSmallGame(FlurrySmallGameID flurrySmallGameID, int flurryValueID, int extraFlurryValueID = 1)
    {
        string titleID = FlurryTitleID.SmallGame.ToString();
        string nameID = flurrySmallGameID.ToString();
        string value = string.Empty;
        // The switch is on the small-game type carried in flurryValueID, not on the event name.
        // Enter, Start, Finish and No_Retry therefore share one value format; type SafeDriving at
        // level 2 gives "SafeDriving_2". Types outside the three cases leave the value empty, but
        // the event is still sent.
        switch ((SmallGameType)flurryValueID)
        {
            case SmallGameType.Destruction:
                value = "Destruction_" + extraFlurryValueID;
                break;
            case SmallGameType.Trial:
                value = "Trial_" + extraFlurryValueID;
                break;
            case SmallGameType.SafeDriving:
                value = "SafeDriving_" + extraFlurryValueID;
                break;
            default:
                break;
        }

        FlurryRecordMap(titleID, nameID, value);
    }

    /// <summary>
    /// 记录充值
    /// </summary>
    private static void FlurryRecordCharge(FlurryChargeNameID flurryChargeNameID, int flurryValueID)
    {
        string titleID = FlurryTitleID.Charge.ToString();
        string nameID = flurryChargeNameID.ToString();
        string value = string.Empty;
        switch (flurryChargeNameID)
        {
            case FlurryChargeNameID.Package_Buy:
                value = "Package_" + flurryValueID;
                break;
            case FlurryChargeNameID.Diamond_Buy:
                // No separator is added here, so index 2 yields "Diamond_Pack2", whereas a package
                // gives "Package_2".
                value = "Diamond_Pack" + flurryValueID;
                break;
            case FlurryChargeNameID.Glod_Buy:
                value = "Glod_Pack" + flurryValueID;
                break;
            default:
                Debug.Log("有毒");
                break;
        }
        FlurryRecordMap(titleID, nameID, value);
    }

    /// <summary>
    /// 记录商店相关
    /// </summary>
    private static void FlurryRecordStore(FlurryStoreNameID flurryStoreNameID, int flurryValueID, int extraFlurryValueID = 0)
    {
        string titleID = FlurryTitleID.Store.ToString();
        string nameID = flurryStoreNameID.ToString();
        string value = string.Empty;
        switch (flurryStoreNameID)
        {
            case FlurryStoreNameID.Levelup_Power_Purchase:
            case FlurryStoreNameID.Levelup_Brake_Purchase:
            case FlurryStoreNameID.Levelup_Control_Purchase:
                // Upgrades combine car and level: car 4 at level 2 gives "Car_4_Lv_2". Plain car
                // purchases drop the level part.
                value = "Car_" + flurryValueID + "_Lv_" + extraFlurryValueID;
                break;
            case FlurryStoreNameID.Car_Purchase:
                value = "Car_" + flurryValueID;
                break;
            default:
                Debug.Log(" FlurryRecordStore 有毒");
                break;
        }
        FlurryRecordMap(titleID, nameID, value);
    }

    /// <summary>
    /// 记录LTO
    /// </summary>
    private static void FlurryRecordLTO(FlurryLTONameID flurryLTONameID, int flurryValueID)
    {
        string titleID = FlurryTitleID.LTO.ToString();
        string nameID = flurryLTONameID.ToString();
        // The value is derived from the name alone, so LTO_Show sends "LTO_ShowValue" whatever
        // flurryValueID holds.
        string value = nameID + "Value";

        FlurryRecordMap(titleID, nameID, value);
    }

    /// <summary>
    /// 记录游戏中所产生的相关动作
    /// </summary>
    private static void FlurryRecordView(FlurryViewNameID flurryViewNameID, int flurryValueID)
    {
        string titleID = FlurryTitleID.View.ToString();
        string nameID = flurryViewNameID.ToString();
        string value = string.Empty;
        string[] adsState = new string[] {"Ads_All", "Ads_Our", "Ads_Other","Ads_Movie"};
        switch (flurryViewNameID)
        {
            case FlurryViewNameID.MoreGame_Click:
                value = "Click_Count";
                break;
            case FlurryViewNameID.Daily_Bonus:
                value = "Daily_Bonus_" + flurryValueID;
                break;
            case FlurryViewNameID.Ads_Show:
                // Clamping keeps the index inside the four labels: a negative value maps to
                // "Ads_All" and anything above 3 maps to "Ads_Movie".
                value = adsState[Mathf.Clamp(flurryValueID, 0, adsState.Length - 1)];
                break;
            default:
                Debug.Log("FlurryRecordView 有毒");
                break;
        }
        FlurryRecordMap(titleID, nameID, value);
    }

    private static void FlurryRecordGuide(FlurryGuideNameID flurryGuideNameID, int flurryValueID)
    {
        string titleID = FlurryTitleID.Guide.ToString();
        string nameID = flurryGuideNameID.ToString();
        // Step IDs are 1-based positions in this table of 12 labels; ID 11 selects
        // "11_Finish_Guide".
        string[] messages = new string[] { "1_Enter_Game", "2_Forward", "3_Brake", "4_Turn_Right", "5_Touch_Light", "6_Crash", "7_Reset", "8_Repair", "9_Get_Bonusbox", "10_Open_Bonusbox",
        "11_Finish_Guide","12_Buy_Car"};
        string[] buyCarMessages = new string[] {
            "1_Can_Buy_Car_Again",
            "2_Buy_Car_Again"};

        string value = string.Empty;
        switch (flurryGuideNameID)
        {
            case FlurryGuideNameID.Process:
                // An ID of 0 or less, or above 12, returns before FlurryRecordMap, so no Guide
                // event is sent at all. Other formatters send an empty value instead.
                if (flurryValueID <= 0 || flurryValueID > messages.Length)
                    return;
                value = messages[flurryValueID - 1];
                break;
            case FlurryGuideNameID.Efficiency:
                if (flurryValueID <= 0 || flurryValueID > buyCarMessages.Length)
                    return;
                // Value 1 selects "1_Can_Buy_Car_Again" and value 2 selects "2_Buy_Car_Again". Any
                // other value is dropped the same way.
                value = buyCarMessages[flurryValueID - 1];
                break;
            default:
                break;
        }

        FlurryRecordMap(titleID, nameID, value);
    }

    /// <summary>
    /// 具体Flurry记录事件
    /// </summary>
    private static void FlurryRecordMap(string titleID, string nameID, string value)
    {
        // Every event is echoed to the Unity console as "Flurry <title> <name> <value>" before the
        // platform call.
        Debug.Log("Flurry " + titleID + " " + nameID + " " + value);
        Platform.FlurryLogEventMap(titleID, nameID, value);
    }
    #endregion
}
