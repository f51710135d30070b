/*
 * Defines the car states. Each state has Enter for when it becomes current, Reason to decide when
 * to leave and Act for its per-step work, and all three receive the car's controller. The map from
 * transition to target state is static, so every state and every car share it, and a transition
 * leads to the same state wherever it is performed. The concrete states cover recycling,
 * recovering from accidents, overtaking and stopping, and each leaves by performing EveryNormal
 * once its condition clears.
 */
using System.Collections.Generic;

using UnityEngine;

public abstract class FSMState
{
    /// <summary>
    /// 保留的状态ID
    /// </summary>
    protected FSMStateID stateID;
    /// <summary>
    /// 进入
    /// </summary>
    /// <param name="m_carAIController"></param>
    public abstract void Enter(CarAIController m_carAIController);
    /// <summary>
    /// 退出该状态条件
    /// </summary>
    /// <param name="m_carAIController"></param>
    public abstract void Reason(CarAIController m_carAIController);
    /// <summary>
    /// 该状态的作用
    /// </summary>
    /// <param name="m_carAIController"></param>
    public abstract void Act(CarAIController m_carAIController);
    #region 用于切换到别的状态
    /// <summary>
    /// Each transition can be registered once. A second AddTransition for the same transition logs
    /// a warning and keeps the first target.
    /// </summary>
    static private Dictionary<Transition, FSMStateID> map = new Dictionary<Transition, FSMStateID>();

    public static void AddTransition(Transition transition, FSMStateID id)
    {
        if (map.ContainsKey(transition))
        {
            Debug.LogWarning("FSMState ERROR: transition is already inside the map");
            return;
        }
        map.Add(transition, id);
    }

    public static void DeleteTransition(Transition trans)
    {
        if (map.ContainsKey(trans))
        {
            map.Remove(trans);
            return;
        }
        Debug.LogError("FSMState ERROR: Transition passed was not on this State List");
    }
    /// <summary>
    /// 根据切换条件返回将切换到的状态Id
    /// </summary>
    public FSMStateID GetOutputState(Transition trans)
    {
        // The indexer throws KeyNotFoundException for a transition that was never added.
        return map[trans];
    }
    #endregion
    public FSMStateID ID
    {
        get { return stateID; }
    }

}
public class StateDestroy : FSMState
{
    public StateDestroy()
    {
        stateID = FSMStateID.Destroy;
    }
    public override void Enter(CarAIController m_carAIController)
    { }
    public override void Reason(CarAIController m_carAIController)
    {
        // Only EveryNormal, which StartTravel makes pending, leads out of this state.
        if (m_carAIController.NextTransition == Transition.EveryNormal)
        {
            m_carAIController.PerformTransition(m_carAIController.NextTransition);
        }
    }
    public override void Act(CarAIController m_carAIController)
    {
        // EndTravel disables this controller, so the per-step updates stop until StartTravel
        // enables it again.
        m_carAIController.EndTravel();
    }
}
/// <summary>
/// 遭受侵害或碰撞下的状态
/// </summary>
public class StateInAccident : FSMState
{
    public StateInAccident()
    {
        stateID = FSMStateID.InAccident;
    }
    public override void Enter(CarAIController m_carAIController)
    {
        // The timer is cleared and motion is handed to physics before the accident countdown
        // begins.
        m_carAIController.ReturnToZeroPastTime();
        m_carAIController.CloseNavMeshAgent();
    }
    public override void Reason(CarAIController m_AIController)
    {
        // Leaves only after more than TimeInAccident seconds and once no impact is pending. With 3
        // seconds, a car whose player contact just ended stays at least 3 more seconds.
        if (m_AIController.GetPastTime() > m_AIController.TimeInAccident &&
            m_AIController.NextTransition != Transition.ImpactedByPlayer &&
             m_AIController.NextTransition != Transition.ImpactedByAI)
        {
            m_AIController.PerformTransition(Transition.EveryNormal);
        }
    }
    public override void Act(CarAIController m_AIController)
    {
        m_AIController.RunningInAccident();
        if (m_AIController.NextTransition == Transition.ImpactedByAI)
        {
            // For an AI impact, an empty road ahead ends the accident. A car ahead facing the
            // other way makes this car re-sync along its path, teleporting as needed, before the
            // accident ends.
            if (!m_AIController.DetectForwardHaveAICar())
            {
                m_AIController.SetNextTransition(Transition.EveryNormal);
            }
            else if (m_AIController.DetectMeetForwardAICar())
            {
                m_AIController.FindCurrentPathPoint();
                m_AIController.SetNextTransition(Transition.EveryNormal);

            }
        }
    }
}
/// <summary>
/// 超车状态
/// </summary>
public class StateOverTaking : FSMState
{
    public StateOverTaking()
    {
        stateID = FSMStateID.OverTaking;
    }
    public override void Enter(CarAIController m_carAIController)
    {
        // When overtaking is refused, all stages are marked done so Reason leaves on the next
        // step, and the agent stays on.
        if (m_carAIController.DetectOverTakingCondition())
        {
            m_carAIController.CloseNavMeshAgent();
            m_carAIController.stageOne = m_carAIController.stageTwo = m_carAIController.stageThree = false;
        }
        else
        {
            m_carAIController.stageOne = m_carAIController.stageTwo = m_carAIController.stageThree = true;
        }
    }
    public override void Reason(CarAIController m_carAIController)
    {
        if (m_carAIController.stageOne && m_carAIController.stageTwo && m_carAIController.stageThree)
        {
            // Waypoint indices are re-synced to wherever the manoeuvre left the car, without
            // teleporting.
            m_carAIController.FindCurrentPathPoint(false);
            m_carAIController.PerformTransition(Transition.EveryNormal);
        }
    }
    public override void Act(CarAIController m_AIController)
    {
        m_AIController.RunningOverTaking();
    }
}
/// <summary>
/// 停车状态
/// </summary>
public class StateParking : FSMState
{
    public StateParking()
    {
        stateID = FSMStateID.Parking;
    }
    public override void Enter(CarAIController m_carAIController)
    {
        m_carAIController.ReturnToZeroPastTime();
        // Velocity is recorded before the agent is switched off, which gives RunningParking the
        // speed to slow down from.
        m_carAIController.RecordCurrentVelocity();
        m_carAIController.CloseNavMeshAgent();

    }
    public override void Reason(CarAIController m_carAIController)
    {
        // The car stays stopped while the player car, a traffic light or a stopped AI car is still
        // pending, and any other transition leaves.
        if (m_carAIController.NextTransition != Transition.FrontPlayerCar &&
            m_carAIController.NextTransition != Transition.FrontTrafficLights &&
                m_carAIController.NextTransition != Transition.FrontAICarNoNormal
            )
        {
            m_carAIController.PerformTransition(Transition.EveryNormal);
        }
    }
    public override void Act(CarAIController m_carAIController)
    {
        m_carAIController.RunningParking();
        // A car ahead facing the other way means the cars meet head-on, so this car is moved along
        // its path and released.
        if (m_carAIController.DetectMeetForwardAICar())
        {
            m_carAIController.FindCurrentPathPoint(true);
            m_carAIController.SetNextTransition(Transition.EveryNormal);
        }
    }
}
