/*
 * State machine base of the traffic cars. It keeps the states a car can be in and the current
 * one; the first state added becomes current. PerformTransition looks the transition up in
 * FSMState's map, makes the registered state with that ID current and lets the subclass enter it.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 带状态切换的有限状态机
/// </summary>
public abstract class AdvancedFSM : FSM
{
    /// <summary>
    /// 已注册的状态
    /// </summary>
    private List<FSMState> fsmStates = new List<FSMState>();
    /// <summary>
    /// 当前状态
    /// </summary>
    private FSMState currentState;
    /// <summary>
    /// 当前状态ID
    /// </summary>
    private FSMStateID currentStateID;

    public FSMState CurrentState
    {
        get { return currentState; }
    }

    public FSMStateID CurrentStateID
    {
        get { return currentStateID; }
    }

    /// <summary>
    /// 进入当前状态
    /// </summary>
    protected abstract void EnterState();

    /// <summary>
    /// 添加状态,第一个添加的状态为初始状态
    /// </summary>
    public void AddFSMState(FSMState fsmState)
    {
        if (null == fsmState)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
            return;
        }
        fsmStates.Add(fsmState);
        if (fsmStates.Count == 1)
        {
            currentState = fsmState;
            currentStateID = fsmState.ID;
        }
    }

    /// <summary>
    /// 根据切换条件切换到对应状态
    /// </summary>
    public void PerformTransition(Transition trans)
    {
        FSMStateID id = currentState.GetOutputState(trans);
        foreach (FSMState state in fsmStates)
        {
            if (state.ID == id)
            {
                currentState = state;
                currentStateID = id;
                EnterState();
                return;
            }
        }
        Debug.LogError("FSM ERROR: State " + id + " was not added to this machine");
    }
}
