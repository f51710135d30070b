/*
 * Kinds of street prop that break loose when the player car hits them. CrashDetect fires OnCrash
 * with its kind; the achievement counters and the scene sound listen for the kinds they care about.
 */

/// <summary>
/// 撞击物体类型
/// </summary>
public enum CrashType
{
    Common = 0,
    FireHydrant = 1,
    StreetLight = 2,
}
