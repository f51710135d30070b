/*
 * Reads the achievement table from a bundled text asset into a list of AchievementStruct rows.
 * Init keeps only the asset's text, unloads the asset, forces a collection and then calls
 * LoadData. LoadData skips the first line as a header and parses a fixed number of comma-separated
 * rows. Lookups return the shared list itself, or one row picked by a one-based ID clamped into
 * range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global-namespace row type, separate from the WelveVo type of the same name. This file's loader
/// fills it.
/// </summary>
public class AchievementStruct
{
    public int achievementID;
    public AchievementDetectType detectType;
    public AchievementStatisticsType statisticsType;
    public float targetValue;
    public MoneyType moneyType;
    public int moneyNum;
    public int carType;
    public int carTypePoints;
    public int technologyPoints;
    public string achievementName = string.Empty;
    public string describeInfo = string.Empty;
    public AchievementType achievementType = AchievementType.Detect;
    public GiftType giftType = GiftType.CarPoint;
    public TechnologyPointType technologyPointType = TechnologyPointType.Power;
}

/// <summary>
/// 成就数据
/// </summary>
public static class AchievementData
{
    private static TextAsset originFileAchievement;
    private static string originDataAchievement;
    private static string filePath = "GameData/AchievementData";
    /// <summary>
    /// Number of data rows LoadData reads. The text must hold at least this many lines after the
    /// header.
    /// </summary>
    private static int AchievementCount = 50;
    /// <summary>
    /// Shared list that LoadData appends to, so each extra call adds another full set of rows.
    /// </summary>
    public static List<AchievementStruct> Data_Achievements = new List<AchievementStruct>();

    /// <summary>
    /// 数据模块初始化
    /// </summary>
    public static void Init()
    {
        originFileAchievement = Resources.Load(filePath) as TextAsset;
        if (null != originFileAchievement)
        {
            originDataAchievement = originFileAchievement.text;
        }

        // 卸载资源
        Resources.UnloadAsset(originFileAchievement);
        // Only the text string survives. The asset reference is dropped so the unload can free it.
        originFileAchievement = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // 加载数据
        LoadData();
    }

    /// <summary>
    /// 解析配置文件
    /// </summary>
    public static void LoadData()
    {
        // A missing asset in Init leaves the list empty.
        if (originDataAchievement == null)
        {
            return;
        }

        string stringReader = string.Empty;
        string[] stringLines = originDataAchievement.Split('\n');
        string[] stringArray;
        for (int i = 0; i < AchievementCount; i++)
        {
            // Offset by one to skip the header line at index 0.
            stringReader = stringLines[i + 1];
            stringArray = stringReader.Split(',');
            if (null != stringReader)
            {
                AchievementStruct achievement = new AchievementStruct();
                achievement.achievementID = Int32.Parse(stringArray[0]);
                achievement.achievementName = stringArray[1];
                achievement.describeInfo = stringArray[2];
                // A column-3 value of 0 gives Detect; any other value gives Statistics.
                achievement.achievementType = Int32.Parse(stringArray[3]) == 0 ? AchievementType.Detect : AchievementType.Statistics;
                achievement.detectType = (AchievementDetectType)Int32.Parse(stringArray[4]);
                achievement.statisticsType = (AchievementStatisticsType)Int32.Parse(stringArray[3]);
                achievement.targetValue = float.Parse(stringArray[4]);
                achievement.giftType = (GiftType)Int32.Parse(stringArray[5]);
                achievement.moneyType = (MoneyType)Int32.Parse(stringArray[6]);
                achievement.moneyNum = Int32.Parse(stringArray[7]);
                achievement.carType = Int32.Parse(stringArray[8]);
                achievement.carTypePoints = Int32.Parse(stringArray[9]);
                achievement.technologyPointType = (TechnologyPointType)Int32.Parse(stringArray[10]);
                achievement.technologyPoints = Int32.Parse(stringArray[11]);
                Data_Achievements.Add(achievement);
            }
        }
    }

    public static List<AchievementStruct> GetAchievementData()
    {
        return Data_Achievements;
    }

    public static AchievementStruct GetAchievementStruct(int achievementID)
    {
        // The one-based ID is clamped into the list: IDs of 0 or below return the first row, and
        // ID 60 with 50 rows returns index 49.
        return Data_Achievements[Mathf.Clamp(achievementID - 1, 0, Data_Achievements.Count - 1)];
    }
}
