/*
 * The reasons a traffic car changes state. Triggers, collisions and the controller's own checks
 * leave one of these pending, and the current state performs it when its condition is met.
 */

/// <summary>
/// 状态切换条件
/// </summary>
public enum Transition
{
    /// <summary>
    /// 一切正常,继续行驶
    /// </summary>
    EveryNormal,
    /// <summary>
    /// 被玩家车撞击
    /// </summary>
    ImpactedByPlayer,
    /// <summary>
    /// 被AI车撞击
    /// </summary>
    ImpactedByAI,
    /// <summary>
    /// 前方是玩家车
    /// </summary>
    FrontPlayerCar,
    /// <summary>
    /// 前方是红灯
    /// </summary>
    FrontTrafficLights,
    /// <summary>
    /// 前方是行驶中的AI车
    /// </summary>
    FrontAICarNormal,
    /// <summary>
    /// 前方是停下的AI车
    /// </summary>
    FrontAICarNoNormal,
    /// <summary>
    /// 找不到路径
    /// </summary>
    GetLost,
    /// <summary>
    /// 到达路径终点
    /// </summary>
    ArrivePathEndPoint,
    /// <summary>
    /// 远离玩家
    /// </summary>
    FarFromPlayer,
}
