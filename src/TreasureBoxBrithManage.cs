/*
 * Keeps a grade and a picked-up flag for each treasure box point of the city, seaport and mountain
 * maps, backed by PlayerPrefs. On a first login or a new day, Init rerolls grades and clears
 * flags. Otherwise it reloads the saved values. SetTreasureBoxsState marks one point of the
 * current scene as picked up, both in memory and in storage. Storage keys use 1-based point
 * numbers, while the arrays are 0-based.
 */
using UnityEngine;

/// <summary>
/// 宝箱出生管理（持久化）
/// 接管理TreasureBoxControl，在重大事件时刷新此类的数据.
/// </summary>
public static class TreasureBoxBrithManage
{
    /// <summary>
    /// 宝箱出生管理（持久化）.
    /// </summary>
    public static TreasureBoxGrade[] city_TreasureBoxsGrade;

    /// <summary>
    /// 宝箱是否被拾取.
    /// </summary>
    public static int[] city_TreasureBoxsState;
    // 宝箱出生管理（持久化）.
    public static TreasureBoxGrade[] seaport_TreasureBoxsGrade;

    // 宝箱是否被拾取.
    public static int[] seaport_TreasureBoxsState;
    // 宝箱出生管理（持久化）.
    public static TreasureBoxGrade[] mountain_TreasureBoxsGrade;
    // 宝箱是否被拾取.
    public static int[] mountain_TreasureBoxsState;
    /// <summary>
    /// 初始化.
    /// </summary>
    public static void Init()
    {
        // All six arrays are recreated from the point-data counts on every call, so earlier
        // contents are dropped before being reloaded or regenerated.
        city_TreasureBoxsGrade = new TreasureBoxGrade[TreasureBoxPointsData.GetTreasureBoxPoints_City_Number()];
        city_TreasureBoxsState = new int[TreasureBoxPointsData.GetTreasureBoxPoints_City_Number()];
        seaport_TreasureBoxsGrade = new TreasureBoxGrade[TreasureBoxPointsData.GetTreasureBoxPoints_Seaport_Number()];
        seaport_TreasureBoxsState = new int[TreasureBoxPointsData.GetTreasureBoxPoints_Seaport_Number()];
        mountain_TreasureBoxsGrade = new TreasureBoxGrade[TreasureBoxPointsData.GetTreasureBoxPoints_Mountain_Number()];
        mountain_TreasureBoxsState = new int[TreasureBoxPointsData.GetTreasureBoxPoints_Mountain_Number()];

        // GetBonusCount is -1 when no earlier login was stored (including when TimeManage.Init has
        // not run), and otherwise the number of day boundaries crossed since then. For example, a
        // last login at 86399 s and now 86401 s give 1 - 0 = 1, so boxes are rerolled after two
        // seconds. A count of zero or less reloads the saved data.
        if (TimeManage.GetBonusCount() > 0 || TimeManage.GetBonusCount() == -1)
        {
            ProduceNewData();
        }
        else
        {

            int count = 0;
            string bufferValue = string.Empty;
            // Each map is read the same way; the key index is num+1 to match the 1-based pointID
            // written by SetTreasureBoxsState.
            count = TreasureBoxPointsData.GetTreasureBoxPoints_City_Number();
            for (int num = 0; num < count; num++)
            {
                bufferValue = "CITY_TREASUREBOXSGRADE_" + (num + 1);
                // A missing key falls back to Green, such as for a point whose index was never
                // saved.
                city_TreasureBoxsGrade[num] = (TreasureBoxGrade)(PlayerPrefs.GetInt(bufferValue, (int)TreasureBoxGrade.Green));

                bufferValue = "CITY_TREASUREBOXSSTATE_" + (num + 1);
                // A missing state key falls back to 0, meaning not picked up.
                city_TreasureBoxsState[num] = PlayerPrefs.GetInt(bufferValue, 0);
            }

            count = TreasureBoxPointsData.GetTreasureBoxPoints_Seaport_Number();
            for (int num = 0; num < count; num++)
            {
                bufferValue = "SEAPORT_TREASUREBOXSGRADE_" + (num + 1);
                seaport_TreasureBoxsGrade[num] = (TreasureBoxGrade)(PlayerPrefs.GetInt(bufferValue, (int)TreasureBoxGrade.Green));

                bufferValue = "SEAPORT_TREASUREBOXSSTATE_" + (num + 1);
                seaport_TreasureBoxsState[num] = PlayerPrefs.GetInt(bufferValue, 0);
            }

            count = TreasureBoxPointsData.GetTreasureBoxPoints_Mountain_Number();
            for (int num = 0; num < count; num++)
            {
                bufferValue = "MOUNTAIN_TREASUREBOXSGRADE_" + (num + 1);
                mountain_TreasureBoxsGrade[num] = (TreasureBoxGrade)(PlayerPrefs.GetInt(bufferValue, (int)TreasureBoxGrade.Green));

                bufferValue = "MOUNTAIN_TREASUREBOXSSTATE_" + (num + 1);
                mountain_TreasureBoxsState[num] = PlayerPrefs.GetInt(bufferValue, 0);
            }
        }
    }

    private static void ProduceNewData()
    {
        // Each map is rolled from its own point data, and then all of it is saved, so a reload on
        // the same day gets the same grades back.
        ProduceNewDataSingle(TreasureBoxPointsData.GetTreasureBoxPoints_City_Number(), 
            TreasureBoxPointsData.GetTreasureBoxPoints_CityData(), city_TreasureBoxsGrade,city_TreasureBoxsState);

        ProduceNewDataSingle(TreasureBoxPointsData.GetTreasureBoxPoints_Seaport_Number(),
            TreasureBoxPointsData.GetTreasureBoxPoints_SeaportData(), seaport_TreasureBoxsGrade, seaport_TreasureBoxsState);

        ProduceNewDataSingle(TreasureBoxPointsData.GetTreasureBoxPoints_Mountain_Number(),
            TreasureBoxPointsData.GetTreasureBoxPoints_MountainData(), mountain_TreasureBoxsGrade, mountain_TreasureBoxsState);

        // Saving here keeps storage matching memory before any pickup is recorded.
        SaveData();
    }

    private static void ProduceNewDataSingle(int count, TreasureBoxPointStruct[] treasureBoxPointStructs,TreasureBoxGrade[] treasureBoxsGrade,int[] treasureBoxsState)
    {
        // treasureBoxPointStructs must hold at least count entries, and both target arrays at
        // least count slots.
        for (int i = 0; i < count; i++)
        {
            // The configured grade is an upper bound. Green stays Green. Yellow stays Yellow when
            // Random.value is above 0.2 (about 80%) and otherwise drops to Green. Red likewise
            // drops to Yellow. Any other grade leaves the slot at the enum's zero value.
            switch (treasureBoxPointStructs[i].treasureBoxGrade)
            {
                case TreasureBoxGrade.Green: treasureBoxsGrade[i] = TreasureBoxGrade.Green; break;
                case TreasureBoxGrade.Yellow:
                    {
                        treasureBoxsGrade[i] = Random.value > 0.2f ? TreasureBoxGrade.Yellow : TreasureBoxGrade.Green;
                    }
                    break;
                case TreasureBoxGrade.Red:
                    {
                        treasureBoxsGrade[i] = Random.value > 0.2f ? TreasureBoxGrade.Red : TreasureBoxGrade.Yellow;
                    }
                    break;
            }

            // New data always starts with every box not picked up.
            treasureBoxsState[i] = 0;
        }

    }

    /// <summary>
    /// Writes every slot of all three maps under the same keys Init reads, one grade key and one
    /// state key per point.
    /// </summary>
    private static void SaveData()
    {
        int count = 0;
        string bufferValue = string.Empty;
        count = TreasureBoxPointsData.GetTreasureBoxPoints_City_Number();
        for (int num = 0; num < count; num++)
        {
            bufferValue = "CITY_TREASUREBOXSGRADE_" + (num + 1);
            PlayerPrefs.SetInt(bufferValue, (int)city_TreasureBoxsGrade[num]);

            bufferValue = "CITY_TREASUREBOXSSTATE_" + (num + 1);
            PlayerPrefs.SetInt(bufferValue, city_TreasureBoxsState[num]);
        }

        count = TreasureBoxPointsData.GetTreasureBoxPoints_Seaport_Number();
        for (int num = 0; num < count; num++)
        {
            bufferValue = "SEAPORT_TREASUREBOXSGRADE_" + (num + 1);
            PlayerPrefs.SetInt(bufferValue, (int)seaport_TreasureBoxsGrade[num]);

            bufferValue = "SEAPORT_TREASUREBOXSSTATE_" + (num + 1);
            PlayerPrefs.SetInt(bufferValue, seaport_TreasureBoxsState[num]);
        }

        count = TreasureBoxPointsData.GetTreasureBoxPoints_Mountain_Number();
        for (int num = 0; num < count; num++)
        {
            bufferValue = "MOUNTAIN_TREASUREBOXSGRADE_" + (num + 1);
            PlayerPrefs.SetInt(bufferValue, (int)mountain_TreasureBoxsGrade[num]);

            bufferValue = "MOUNTAIN_TREASUREBOXSSTATE_" + (num + 1);
            PlayerPrefs.SetInt(bufferValue, mountain_TreasureBoxsState[num]);
        }
    }

    /// <summary>
    /// 改变宝箱状态.
    /// </summary>
    public static void SetTreasureBoxsState(int pointID)
    {
        string bufferValue = string.Empty;
        // GlobalData.SceneType alone picks the map; any other scene type changes nothing.
        switch (GlobalData.SceneType)
        {
            case SceneType.City:
                {
                    // pointID is 1-based: point 3 sets index 2 and key CITY_TREASUREBOXSSTATE_3. A
                    // pointID of 0, or one above the map's count, throws on the array before the
                    // key is written.
                    city_TreasureBoxsState[pointID - 1] = 1;

                    bufferValue = "CITY_TREASUREBOXSSTATE_" + (pointID);
                    PlayerPrefs.SetInt(bufferValue, 1);

                    break;
                }
            case SceneType.Seaport:
                {
                    // Same 1-based mapping as the city case, on the seaport arrays and keys.
                    seaport_TreasureBoxsState[pointID - 1] = 1;

                    bufferValue = "SEAPORT_TREASUREBOXSSTATE_" + (pointID);
                    PlayerPrefs.SetInt(bufferValue, 1);

                    break;
                }
            case SceneType.Mountain:
                {
                    // Same 1-based mapping, on the mountain arrays and keys.
                    mountain_TreasureBoxsState[pointID - 1] = 1;

                    bufferValue = "MOUNTAIN_TREASUREBOXSSTATE_" + (pointID);
                    PlayerPrefs.SetInt(bufferValue, 1);

                    break;
                }
        }
    }

}
