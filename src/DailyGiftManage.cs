/*
 * Keeps ten daily gift slots, filled from rows of Table_DailyGift, in static state and saves them
 * to PlayerPrefs. Init either rolls a new set or restores the saved one. ProduceNewDailyGift fills
 * six small slots, three distinct middle slots and one large slot, then saves. GetTheTimeDailyGift
 * opens one unopened slot by weighted chance, saves, and grants its reward. Display positions map
 * to slots through ToDay_DailyGiftIndexs, so the accessor methods take display positions, not
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;
using WelveVo;

public class DailyGiftManage 
{
    #region 礼品数量    
    /// <summary>
    /// The three option counts split the table rows into back-to-back ranges: small rows 0–6,
    /// middle rows 7–15 and large rows 16–22. Changing one count shifts every later range.
    /// </summary>
    public static int SmallGiftOptionCount=7;//小额礼物个数

    public static int MiddleGiftOptionCount=9;//中额礼物个数

    public static int LargeGiftOptionCount=7;//大额礼物个数

    public static int DailyGiftCount=10;//单次礼物总个数

    /// <summary>
    /// Goes up by one for each opened gift. It picks the wait time and decides when all ten are
    /// open.
    /// </summary>
    static int currentOpenGiftCount=0;//当前已经开启的礼物个数

    /// <summary>
    /// Indexed by currentOpenGiftCount and clamped to the last entry. The first open waits 60
    /// seconds, the second 90, the third 150, and every later open 180.
    /// </summary>
    static float[] waitOpenGiftTimes=new float[] { 60f, 90, 150, 180, 180, 180, 180, 180, 180, 180 };//点击开启礼物需要等待的时间
    #endregion
    /// <summary>
    /// All table rows, reloaded by both Init and ProduceNewDailyGift. Each slot's gift is looked up
    /// here by row index.
    /// </summary>
    static List<WelveVo.DailyGiftStruct> list_DailyGifts;
    static bool DailyGiftEnableState=false;

    /// <summary>
    /// Row index of each slot's gift. This is the only part of a gift that gets saved, and Init
    /// rebuilds ToDay_DailyGifts from it.
    /// </summary>
    static int[] ToDay_DailyGiftOfListIndex = new int[10];
    static WelveVo.DailyGiftStruct[] ToDay_DailyGifts = new WelveVo.DailyGiftStruct[DailyGiftCount];
    /// <summary>
    /// Indexed by slot, not by display position.
    /// </summary>
    static int[] ToDay_DailyGiftGetState = new int[10];//开启记录0 未开启 1已开启
    /// <summary>
    /// Maps display position to slot: entry i is the slot shown at position i. It starts as the
    /// identity and is passed to PublicTools.GetDisruptedItems when a new set is rolled.
    /// </summary>
    static int[] ToDay_DailyGiftIndexs = new int[10] { 0,1,2,3,4,5,6,7,8,9 };
    /// <summary>
    /// Per-slot weights for GetTheTimeDailyGift. With every slot unopened they add up to 100, so
    /// the large slot 9 has a 1-in-100 chance on the first open.
    /// </summary>
    static int[] DailyGiftsProbability = new int[10] { 10,10,10,10,10,10,13,13,13,1 };

    public static void Init()
    {
        if (TimeManage.GetBonusCount() > 0 || TimeManage.GetBonusCount() == -1)//隔天生成
        {
            ProduceNewDailyGift();
        }
        else
        {
            list_DailyGifts = Table_DailyGift.QueryRowAll();
            string key = string.Empty;

            // Missing keys read as 0, so a save without these keys puts every slot on row 0 and
            // every display position on slot 0.
            for (int i = 0; i < DailyGiftCount; i++)
            {
                key = "TODAY_DAILYGIFTOFLISTINDEX" + i;
                ToDay_DailyGiftOfListIndex[i] = PlayerPrefs.GetInt(key, 0);

                ToDay_DailyGifts[i] = list_DailyGifts[ToDay_DailyGiftOfListIndex[i]];
                key = "TODAY_DAILYGIFTGETSTATE" + i;
                ToDay_DailyGiftGetState[i] = PlayerPrefs.GetInt(key, 0);
                key = "TODAY_DAILYGIFTINDEXS" + i;
                ToDay_DailyGiftIndexs[i] = PlayerPrefs.GetInt(key, 0);
            }
            key = "CURRENTOPENGIFTCOUNT";
            currentOpenGiftCount = PlayerPrefs.GetInt(key, 0);
            key = "DAILYGIFTENABLESTATE";
            DailyGiftEnableState = PlayerPrefs.GetInt(key, 0)==1;
        }

    }
    public static void ProduceNewDailyGift()
    {
        list_DailyGifts = Table_DailyGift.QueryRowAll();
        // Slots 0–5 take small rows, and the same row may repeat.
        for (int i = 0; i < DailyGiftCount - 4; i++)
        {
            int giftIndex = Random.Range(0, SmallGiftOptionCount);
            ToDay_DailyGiftOfListIndex[i] = giftIndex;
            ToDay_DailyGifts[i] = list_DailyGifts[giftIndex];
        }
        // Rerolls all three until they differ. The middle range has 9 rows, so three distinct
        // picks always exist.
        while (true)
        {
            int middle1 = UnityEngine.Random.Range(SmallGiftOptionCount, SmallGiftOptionCount + MiddleGiftOptionCount);
            int middle2 = UnityEngine.Random.Range(SmallGiftOptionCount, SmallGiftOptionCount + MiddleGiftOptionCount);
            int middle3 = UnityEngine.Random.Range(SmallGiftOptionCount, SmallGiftOptionCount + MiddleGiftOptionCount);
            if (middle1 != middle2 && middle1 != middle3 && middle2 != middle3)
            {
                ToDay_DailyGiftOfListIndex[6] = middle1;
                ToDay_DailyGiftOfListIndex[7] = middle2;
                ToDay_DailyGiftOfListIndex[8] = middle3;
                ToDay_DailyGifts[6] = list_DailyGifts[middle1];
                ToDay_DailyGifts[7] = list_DailyGifts[middle2];
                ToDay_DailyGifts[8] = list_DailyGifts[middle3];
                break;
            }
        }
        // Large rows run from 16 to 22, because Random.Range excludes its upper bound of 23.
        ToDay_DailyGiftOfListIndex[9] = Random.Range(SmallGiftOptionCount + MiddleGiftOptionCount, SmallGiftOptionCount + MiddleGiftOptionCount + LargeGiftOptionCount);
        ToDay_DailyGifts[9] = list_DailyGifts[ToDay_DailyGiftOfListIndex[9]];
        PublicTools.GetDisruptedItems(ToDay_DailyGiftIndexs);
        SaveData();
    }
    public static int GetTheTimeDailyGift()
    {
        // The first pass adds up the weights of the unopened slots.
        int sum = 0;
        for (int i = 0; i < DailyGiftCount; i++)
        {
            if (ToDay_DailyGiftGetState[i] == 0)
            {
                sum += DailyGiftsProbability[i];
            }
        }
        // Integer Random.Range excludes its max, so this draws a number from 1 to sum.
        int randomNum = Random.Range(1, sum + 1);
        int randomDailyGiftIndex = -1;
        sum=0;
        // The second pass builds the same running sum. An opened slot adds nothing, so it can
        // never be the first slot to reach the draw. Example with nothing opened and a draw of 65:
        // slots 0–5 reach 60, slot 6 reaches 73, so slot 6 is chosen.
        for (int i = 0; i < DailyGiftCount; i++)
        {
            if (ToDay_DailyGiftGetState[i] == 0)
            {
                sum += DailyGiftsProbability[i];
            }
            if (sum >= randomNum)
            {
                randomDailyGiftIndex = i;
                break;
            }
        }
        // Turns the chosen slot back into the display position that shows it. It stays -1 if no
        // slot was chosen.
        int optionIndex=-1;
        if(randomDailyGiftIndex!=-1)
        {
            ToDay_DailyGiftGetState[randomDailyGiftIndex] = 1;
            for (int i = 0; i < DailyGiftCount; i++)
            {
                if (ToDay_DailyGiftIndexs[i] == randomDailyGiftIndex)
                {
                    optionIndex = i;
                    break;
                }
            }
        }
        // The count and open state are saved before the reward is granted.
        currentOpenGiftCount++;
        SaveData();
        GetDailyGiftReward(optionIndex);
        return optionIndex;
    }
    /// <summary>
    /// Takes a display position, maps it to a slot, and adds that gift's money, car points or
    /// technology points. Any other gift type only logs an error.
    /// </summary>
    public static void GetDailyGiftReward(int index)
    {
        DailyGiftStruct dailyGift = ToDay_DailyGifts[ToDay_DailyGiftIndexs[index]];
        switch (dailyGift.giftType)
        {
            case GiftType.Money:
                PlayerPossessData.AddMoneyNum(dailyGift.moneyType, dailyGift.moneyNum);
                break;
            case GiftType.CarPoint:
                PlayerPossessData.AddCarTypePoints(dailyGift.carPointType, dailyGift.carPointNum);
                break;
            case GiftType.TechnologyPoint:
                PlayerPossessData.AddTechnologyPoints(dailyGift.technologyPointType, dailyGift.technologyPointNum);
                break;
            default:
                Debug.LogError("GetAchievementReward error");
                    break;
        }
    }
    /// <summary>
    /// Both accessors take a display position, not a slot.
    /// </summary>
    public static WelveVo.DailyGiftStruct MyToDay_DailyGifts(int index)
    {
        return ToDay_DailyGifts[ToDay_DailyGiftIndexs[index]];
    }
    public static bool MyToDay_DailyGiftGetState(int index)
    {
        return (ToDay_DailyGiftGetState[ToDay_DailyGiftIndexs[index]] != 0);
    }
    /// <summary>
    /// 当前等待开启宝箱的时间
    /// </summary>
    /// <returns></returns>
    public static float GetCurrentWaitOpenGiftTime()
    {
        return waitOpenGiftTimes[Mathf.Clamp(currentOpenGiftCount, 0, DailyGiftCount-1)];
    }

    /// <summary>
    /// These two write only the enable key; SaveData also writes it.
    /// </summary>
    public static void EnableDailyGiftState()
    {
        DailyGiftEnableState = true;
        PlayerPrefs.SetInt("DAILYGIFTENABLESTATE", DailyGiftEnableState ? 1 : 0);
    }
    public static void DisableDailyGiftState()
    {
        DailyGiftEnableState = false;
        PlayerPrefs.SetInt("DAILYGIFTENABLESTATE", DailyGiftEnableState ? 1 : 0);

    }
    public static bool GetDailyGiftEnableState()
    {
        return DailyGiftEnableState;
    }
    public static bool IsOpenAllDailyGift()
    {
        return currentOpenGiftCount >= DailyGiftCount;
    }
    /// <summary>
    /// Writes each slot's row index, open state and display mapping, plus the open count and enable
    /// flag. The keys must match the ones Init reads.
    /// </summary>
    public static void SaveData()
    {
        string key = string.Empty;
        for (int i = 0; i < DailyGiftCount; i++)
        {
            key = "TODAY_DAILYGIFTOFLISTINDEX" + i;
            PlayerPrefs.SetInt(key, ToDay_DailyGiftOfListIndex[i]);
            key = "TODAY_DAILYGIFTGETSTATE" + i;
            PlayerPrefs.SetInt(key, ToDay_DailyGiftGetState[i]);
            key = "TODAY_DAILYGIFTINDEXS" + i;
            PlayerPrefs.SetInt(key, ToDay_DailyGiftIndexs[i]);
        }
        key = "CURRENTOPENGIFTCOUNT";
        PlayerPrefs.SetInt(key, currentOpenGiftCount);
        key = "DAILYGIFTENABLESTATE";
        PlayerPrefs.SetInt(key, DailyGiftEnableState ? 1:0);
    }
}
