/*
 * Wait-for-rescue state: entry resets the controller's elapsed-time counter and closes the
 * nav-mesh agent. Act runs the waiting behaviour until the elapsed time passes TimeWaitForRescue,
 * then finds the current path point and queues EveryNormal. Reason performs EveryNormal whenever
 * the pending transition is not GetLost.
 */
using UnityEngine;

public class StateWaitForRescue : FSMState
{
    public StateWaitForRescue()
    {
        stateID = FSMStateID.WaitForRescue;
    }

    public override void Enter(CarAIController m_carAIController)
    {
        m_carAIController.ReturnToZeroPastTime();
        m_carAIController.CloseNavMeshAgent();
    }

    public override void Reason(CarAIController m_AIController)
    {
        if (m_AIController.NextTransition != Transition.GetLost)
        {
            m_AIController.PerformTransition(Transition.EveryNormal);
        }
    }
 
    public override void Act(CarAIController m_AIController)
    {
        m_AIController.RunningWaitForRescue();
        if(m_AIController.GetPastTime() > m_AIController.TimeWaitForRescue)
        {
            m_AIController.FindCurrentPathPoint(true);
            m_AIController.SetNextTransition(Transition.EveryNormal);
        }
    }

}
