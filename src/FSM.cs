/*
 * Base component that forwards Unity's Start, Update and FixedUpdate to the Initialize, FSMUpdate
 * and FSMFixedUpdate hooks, which do nothing unless overridden.
 */
using UnityEngine;

/// <summary>
/// FSM状态机,有限状态机
/// </summary>
public class FSM : MonoBehaviour

{


    protected virtual void Initialize() { }
    /// <summary>
    /// 用于更新逻辑
    /// </summary>
    protected virtual void FSMUpdate() { }

    protected virtual void FSMFixedUpdate() { }

    private void Start()
    {
        Initialize();
    }
    private void Update()
    {
        FSMUpdate();
    }
    private void FixedUpdate()
    {
        FSMFixedUpdate();
    }

}
