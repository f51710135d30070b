/*
 * Identifies the states of the traffic car state machine. FSMState's transition map leads each
 * Transition to one of these, and AdvancedFSM finds the registered state by it.
 */

/// <summary>
/// 状态ID
/// </summary>
public enum FSMStateID
{
    /// <summary>
    /// 沿路径行驶
    /// </summary>
    Running,
    /// <summary>
    /// 遭受碰撞
    /// </summary>
    InAccident,
    /// <summary>
    /// 超车
    /// </summary>
    OverTaking,
    /// <summary>
    /// 等待救援
    /// </summary>
    WaitForRescue,
    /// <summary>
    /// 停车
    /// </summary>
    Parking,
    /// <summary>
    /// 回收
    /// </summary>
    Destroy,
}
