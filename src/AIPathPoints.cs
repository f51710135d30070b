/*
 * A named set of waypoints that traffic cars follow in order. A scene holds the waypoint objects
 * and their positions; cars drive beside them, offset along each waypoint's right axis, and a
 * crossing hands them the next set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AI路点集
/// </summary>
public class AIPathPoints : MonoBehaviour
{
    /// <summary>
    /// 车道类型
    /// </summary>
    public enum CarLaneType
    {
        /// <summary>
        /// 单车道,只在路点左侧行驶
        /// </summary>
        SingleLane,
        /// <summary>
        /// 双车道,路点两侧都可行驶
        /// </summary>
        DoubleLane,
    }

    /// <summary>
    /// 路点集名称,交叉口按它排序出口
    /// </summary>
    public string pathName = string.Empty;

    public CarLaneType carLaneType = CarLaneType.DoubleLane;

    public int pathPointCount;

    public List<GameObject> list_Points = new List<GameObject>();

    public List<Vector3> list_PointPositions = new List<Vector3>();
}
