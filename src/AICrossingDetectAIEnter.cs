/*
 * Entry trigger marker for a crossing; AICrossing.Awake sets both fields.
 */
using UnityEngine;

/// <summary>
/// 挂载为交叉口道路进入部分的触发器
/// </summary>
public class AICrossingDetectAIEnter : MonoBehaviour
{
    public AICrossing m_AICrossing; // 所属交叉口
    public int crossingDetectID = 1; // 进入口的id，1，2，3，4顺时针
}
