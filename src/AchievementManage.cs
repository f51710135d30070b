/*
 * Keeps each achievement's progress in local preferences, indexed as AchievementData's rows: the
 * value reached, whether the target is met (complete) and whether its reward was claimed (got).
 * Detected achievements complete on their first event; statistics achievements complete when
 * StatisticsType's check for their kind accepts the value reached. A reward is credited once, and
 * only for a complete achievement. A newly complete achievement is queued on the banner of UIEffect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 成就管理
/// </summary>
public static class AchievementManage
{
    /// <summary>
    /// 1 when the achievement at that row is complete
    /// </summary>
    public static int[] AchievementCompleteState;
    /// <summary>
    /// 1 when the reward of the achievement at that row was claimed
    /// </summary>
    public static int[] AchievementGetState;
    /// <summary>
    /// Value reached by the achievement at that row
    /// </summary>
    private static float[] achievementStatus;

    public static void Init()
    {
        int count = AchievementData.GetAchievementData().Count;
        AchievementCompleteState = new int[count];
        AchievementGetState = new int[count];
        achievementStatus = new float[count];
        for (int i = 0; i < count; i++)
        {
            AchievementCompleteState[i] = PlayerPrefs.GetInt("ACHIEVEMENTCOMPLETESTATE_" + (i + 1), 0);
            AchievementGetState[i] = PlayerPrefs.GetInt("ACHIEVEMENTGETSTATE_" + (i + 1), 0);
            achievementStatus[i] = PlayerPrefs.GetFloat("ACHIEVEMENTSTATUS_" + (i + 1), 0f);
        }
        AchievementStatisicsRecord.Init();
    }

    /// <summary>
    /// 某首次事件成就是否完成
    /// </summary>
    public static bool CheckDetectCompleteState(AchievementDetectType detectType)
    {
        return AllComplete(a => a.achievementType == AchievementType.Detect && a.detectType == detectType);
    }

    /// <summary>
    /// 某统计类成就是否全部完成
    /// </summary>
    public static bool CheckStatisticsCompleteState(AchievementStatisticsType statisticsType)
    {
        return AllComplete(a => a.achievementType == AchievementType.Statistics && a.statisticsType == statisticsType);
    }

    /// <summary>
    /// True when every achievement that matches is complete
    /// </summary>
    private static bool AllComplete(System.Predicate<AchievementStruct> match)
    {
        List<AchievementStruct> data = AchievementData.GetAchievementData();
        for (int i = 0; i < data.Count; i++)
        {
            if (match(data[i]) && AchievementCompleteState[i] == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 是否有已完成未领取的成就
    /// </summary>
    public static bool CheckNewAchievementCompleteState()
    {
        for (int i = 0; i < AchievementCompleteState.Length; i++)
        {
            if (AchievementCompleteState[i] == 1 && AchievementGetState[i] == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 记录首次事件
    /// </summary>
    public static void RecordAchievementDetect(AchievementDetectType detectType)
    {
        List<AchievementStruct> data = AchievementData.GetAchievementData();
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].achievementType == AchievementType.Detect && data[i].detectType == detectType && AchievementCompleteState[i] == 0)
            {
                SetStatus(i, 1f);
                SetComplete(i);
            }
        }
    }

    /// <summary>
    /// 记录统计值
    /// </summary>
    public static void RecordAchievementStatistics(AchievementStatisticsType statisticsType, float currentValue)
    {
        List<AchievementStruct> data = AchievementData.GetAchievementData();
        System.Reflection.MethodInfo check = typeof(StatisticsType).GetMethod(statisticsType + "_CheckCompleteState");
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].achievementType != AchievementType.Statistics || data[i].statisticsType != statisticsType || AchievementCompleteState[i] == 1)
            {
                continue;
            }
            SetStatus(i, currentValue);
            if ((bool)check.Invoke(null, new object[] { data[i].targetValue, currentValue }))
            {
                SetComplete(i);
            }
        }
    }

    /// <summary>
    /// 获取成就进度, driving time in hours as its targets
    /// </summary>
    public static int GetAchievementStatus(int achievementID)
    {
        int index = IndexOf(achievementID);
        if (index >= 0 && AchievementData.GetAchievementData()[index].statisticsType == AchievementStatisticsType.DrivingTime)
        {
            return AchievementStatisicsRecord.GetDrivingTime();
        }
        return index < 0 ? 0 : (int)achievementStatus[index];
    }

    /// <summary>
    /// 领取成就奖励
    /// </summary>
    public static bool GetAchievementReward(int achievementID)
    {
        int index = IndexOf(achievementID);
        if (index < 0 || AchievementCompleteState[index] == 0 || AchievementGetState[index] == 1)
        {
            return false;
        }
        AchievementStruct achievement = AchievementData.GetAchievementData()[index];
        switch (achievement.giftType)
        {
            case GiftType.Money:
                PlayerPossessData.AddMoneyNum(achievement.moneyType, achievement.moneyNum);
                break;
            case GiftType.CarPoint:
                PlayerPossessData.AddCarTypePoints(achievement.carType, achievement.carTypePoints);
                break;
            case GiftType.TechnologyPoint:
                PlayerPossessData.AddTechnologyPoints(achievement.technologyPointType, achievement.technologyPoints);
                break;
        }
        PlayerPrefs.SetInt("ACHIEVEMENTGETSTATE_" + (index + 1), AchievementGetState[index] = 1);
        return true;
    }

    private static int IndexOf(int achievementID)
    {
        return AchievementData.GetAchievementData().FindIndex(a => a.achievementID == achievementID);
    }

    private static void SetStatus(int index, float value)
    {
        PlayerPrefs.SetFloat("ACHIEVEMENTSTATUS_" + (index + 1), achievementStatus[index] = value);
    }

    private static void SetComplete(int index)
    {
        PlayerPrefs.SetInt("ACHIEVEMENTCOMPLETESTATE_" + (index + 1), AchievementCompleteState[index] = 1);
        // 成就达成提示
        if (null != Singleton<UIEffect>.Instance && null != Singleton<UIEffect>.Instance.uiEffectAchievement)
        {
            Singleton<UIEffect>.Instance.uiEffectAchievement.setShowAchievement(AchievementData.GetAchievementData()[index].achievementID);
        }
    }
}
