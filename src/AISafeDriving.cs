/*
 * Traffic settings of a safe-driving small game: the waypoint sets its traffic cars drive and how
 * many of them run at once. AICarManager spawns from these while the safe-driving game is on.
 */
using UnityEngine;

/// <summary>
/// 安全驾驶小游戏的AI车设置
/// </summary>
public class AISafeDriving : MonoBehaviour
{
    /// <summary>
    /// AI车行驶的路点集
    /// </summary>
    public AIPathPoints[] list_AIPathPoints;
    /// <summary>
    /// 同时行驶的AI车数量
    /// </summary>
    public int maxAICarCount = 5;
}
