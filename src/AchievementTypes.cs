/*
 * Kinds of achievement. AchievementData reads the statistics kind from the column whose 0 marks a
 * detected (first-time) achievement, so statistics kinds count from 1; states count from 1 as the
 * sprite tables that index them by value minus one expect.
 */

/// <summary>
/// 成就类型
/// </summary>
public enum AchievementType
{
    Detect = 0,
    Statistics = 1,
}

/// <summary>
/// 成就状态: claimed (dark row), not reached (white row), reached but not claimed (blue row with
/// the claim button); AchievementUIGrid lists the higher values first
/// </summary>
public enum AchievementState
{
    Received = 1,
    Got = Received,
    HangInTheAir = 2,
    Unreceived = 3,
    Complete = Unreceived,
}

/// <summary>
/// 首次事件成就
/// </summary>
public enum AchievementDetectType
{
    FirstUnlockCar = 1,
    FirstUpgradeCar = 2,
    FirstDrift = 3,
    FristStayAir = 4,
    FirstEnterSeaport = 5,
    FirstEnterMountain = 6,
    FirstInAccident = 7,
    FirstLuckdraw = 8,
    FirstCompleteSmallGame = 9,
    CompleteTeaching = 10,
}

/// <summary>
/// 统计成就, in StatisticsType's order
/// </summary>
public enum AchievementStatisticsType
{
    StayAirTime = 1,
    MaxSpeed = 2,
    HitFireHydrant = 3,
    HitTelegraphPole = 4,
    PowerUpgrade = 5,
    ControlUpgrade = 6,
    BrakeUpgrade = 7,
    AcquireTreasureBox = 8,
    GoldNum = 9,
    CloseAssist_120KMP_Time = 10,
    CompleteDestrution = 11,
    CompleteSafeDriving = 12,
    CompleteTrial = 13,
    InTrialUseTrailer = 14,
    PossessCarNumber = 15,
    DrivingTime = 16,
}
