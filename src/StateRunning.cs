/*
 * Running state of the AI car state machine. While EveryNormal is the pending transition, each Act
 * checks for arrival at the target and re-sends the nav-mesh path whenever the controller asks for
 * it. Any other pending transition is handed to PerformTransition, either on entry or in Reason.
 */
using UnityEngine;

public class StateRunning : FSMState
{
    private NavMeshPath navMeshPath = null;

    public StateRunning()
    {
        stateID = FSMStateID.Running;
    }

    public override void Enter(CarAIController m_carAIController)
    {
        // When a non-normal transition is already pending on entry, the state leaves at once and
        // the nav-mesh agent is not reopened.
        if (m_carAIController.NextTransition != Transition.EveryNormal)
        {
            Reason(m_carAIController);
        }
        else
        {
            m_carAIController.OpenNavMeshAgent();
        }
    }

    public override void Reason(CarAIController m_carAIController)
    {
        if(m_carAIController.NextTransition != Transition.EveryNormal)
        {
            m_carAIController.PerformTransition(m_carAIController.NextTransition);
        }
    }

    public override void Act(CarAIController m_carAIController)
    {
        // 检测是否到达终点
        m_carAIController.DetectArriveTargetPosition();
        if (m_carAIController.CheckCalculatePath())
        {
            m_carAIController.SetNavMeshAgentPath();
        }
    }

}
