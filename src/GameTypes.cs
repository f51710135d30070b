/*
 * Kinds shared across the game: money and technology points, gifts, cars, scenes, game levels and
 * treasure-box grades. Money, technology points and grades count from 1, as the sprite tables
 * that index them by value minus one expect.
 */

/// <summary>
/// 货币类型
/// </summary>
public enum MoneyType
{
    Gold = 1,
    Diamond = 2,
}

/// <summary>
/// 技术点类型
/// </summary>
public enum TechnologyPointType
{
    Power = 1,
    Control = 2,
    Brake = 3,
}

/// <summary>
/// 奖励类型
/// </summary>
public enum GiftType
{
    Money = 1,
    CarPoint = 2,
    TechnologyPoint = 3,
}

/// <summary>
/// 汽车类型
/// </summary>
public enum CarType
{
    Normal = 0,
}

/// <summary>
/// 场景类型, numbered as GarageData's scene column
/// </summary>
public enum SceneType
{
    Main = 0,
    City = 1,
    Seaport = 2,
    Mountain = 3,
}

/// <summary>
/// 场景AI类型
/// </summary>
public enum SceneAIType
{
    TrafficMode = 0,
    FreeMode = 1,
}

/// <summary>
/// 游戏关卡类型. The small games share SmallGameType's numbers; the main game's free drive goes by
/// several names.
/// </summary>
public enum GameLevelType
{
    Destruction = 0,
    Trial = 1,
    SafeDriving = 2,
    Normal = 3,
    NormalGameLevel = Normal,
    MainGame = Normal,
    Free = Normal,
    Ai = Normal,
    RACERACE = Normal,
}

/// <summary>
/// 宝箱等级; 0 is an empty slot
/// </summary>
public enum TreasureBoxGrade
{
    NULL = 0,
    None = NULL,
    Green = 1,
    Yellow = 2,
    Red = 3,
}

/// <summary>
/// 赛车操控类型: on-screen buttons, steering wheel, or tilt
/// </summary>
public enum CarSteerInputType
{
    UISteerButton = 0,
    UISteerWheel = 1,
    Acceleration = 2,
}
