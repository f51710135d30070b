/*
 * Crossing component that, on Awake, collects its exit paths and entry triggers from its children.
 * It sorts the exits by pathName, numbers the triggers from 1 in child order and links each
 * trigger back to this crossing. When a car enters through a trigger, GetAIPathPoints picks a
 * random exit that does not pair with that entry and reports whether the car takes the outer lane.
 */
using System;
using UnityEngine;

/// <summary>
/// 根据交叉口类型，获取对应出口路径
/// </summary>
public class AICrossing : MonoBehaviour
{
    // 存储十字交叉口对应的出口路径
    public AIPathPoints[] leavePath;
    // 交叉点检索车子的触发器，车子触发
    public AICrossingDetectAIEnter[] list_detectAIEnters;
    
    private void Awake()
    {
        leavePath = this.gameObject.GetComponentsInChildren<AIPathPoints>();
        // 通过名称排序
        int length = leavePath.Length;
        int i;
        int minIndex;
        // Selection sort into ascending pathName order. GetAIPathPoints treats exit index i as
        // paired with entry ID i+1.
        for (i = 0; i < length - 1; ++i)
        {
            minIndex = i;
            for (int j = i + 1; j < length; ++j)
            {
                if(string.Compare(leavePath[j].pathName, leavePath[minIndex].pathName) < 0)
                {
                    minIndex = j;
                }
            }
            if(minIndex != i)
            {
                AIPathPoints tempAIPathPoints = leavePath[i];
                leavePath[i] = leavePath[minIndex];
                leavePath[minIndex] = tempAIPathPoints;
            }
        }

        list_detectAIEnters = this.gameObject.GetComponentsInChildren<AICrossingDetectAIEnter>();

        length = list_detectAIEnters.Length;
        for (int j = 0; j < length; j++)
        {
            // IDs follow child order, so they only match the sorted exits if the children are
            // arranged to agree.
            list_detectAIEnters[j].crossingDetectID = j + 1;    // id 从1开始
            list_detectAIEnters[j].m_AICrossing = this;
        }
    }

    /// <summary>
    /// 根据当前交叉口类型和进入方向，从数组列表随机选择一条与当前方向不同的路径
    /// </summary>
    /// <param name="IsOutSide">是否外侧车道</param>
    /// <param name="CrossingDetectID">车辆进入的Id</param>
    /// <returns></returns>
    public AIPathPoints GetAIPathPoints(ref bool IsOutSide, int CrossingDetectID)
    {
        int randomIndex = 0;
        // Redraws while the exit index pairs with the entry ID, e.g. entry 2 rejects index 1. At
        // least two exits are needed for the loop to end.
        do
        {
            randomIndex = UnityEngine.Random.Range(0, leavePath.Length);
        } while ((randomIndex + 1) == CrossingDetectID);


        if (leavePath[randomIndex].carLaneType == AIPathPoints.CarLaneType.SingleLane)
        {
            IsOutSide = false;
        }
        else if (randomIndex + 1 - CrossingDetectID == 1)   // 外侧车道
        {
            IsOutSide = true;
        }
        else if(randomIndex == 0 && CrossingDetectID == leavePath.Length)
        {
            IsOutSide = true;
        }
        else
        {
            IsOutSide = false;
        }

        return leavePath[randomIndex];
    }
}
