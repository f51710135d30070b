/*
 * Drives one traffic car as a finite state machine. Each physics step runs the current state's
 * Reason and Act against this controller, and each frame the steering angle is smoothed and the
 * distance to the player is checked. Triggers, collisions, the distance check and waypoint
 * bookkeeping all write one pending transition, and states read it through NextTransition to
 * decide when to switch. While the agent moves the car, it is given a path to a target point
 * offset sideways from the next waypoint of the current path set, and a queued set takes over when
 * that set runs out. States that stop, recover or overtake switch the agent off and move the
 * rigidbody directly.
 */
using UnityEngine;

/// <summary>
/// CarAI控制脚本
/// </summary>
public class CarAIController : AdvancedFSM
{
    /// <summary>
    /// 刚体
    /// </summary>
    [HideInInspector]
    public Rigidbody m_rigidbody;
    /// <summary>
    /// 导航网格
    /// </summary>
    [HideInInspector]
    public NavMeshAgent navMeshAgent;
    /// <summary>
    /// 导航网格路径
    /// </summary>
    private NavMeshPath navMeshPath;


    /// <summary>
    /// AI路径点集(该路点集所有路段都长过降低速度的距离且没有交叉口)
    /// </summary>
    public AIPathPoints aiPathPoints;
    /// <summary>
    /// 下一个路径点集
    /// </summary>
    public AIPathPoints nextAIPathPoints;
    /// <summary>
    /// 当前路径点集的索引
    /// </summary>
    public int currentIndexAIPoints;
    /// <summary>
    /// 下一个路径的索引
    /// </summary>
    public int nextIndexAIPoints;
    /// <summary>
    /// 当前转向角
    /// </summary>
    public float steerAngle;
    /// <summary>
    /// 目标位置
    /// </summary>
    private Vector3 targetPosition;
    /// <summary>
    /// 状态中已经过的时间
    /// </summary>
    private float pastTime;
    /// <summary>
    /// 碰撞次数
    /// </summary>
    private int OnCollisionEnterCount;
    /// <summary>
    /// 射线检测的层
    /// </summary>
    public LayerMask detectLayer;
    /// <summary>
    /// 射线检测结果
    /// </summary>
    private RaycastHit hitInfo;
    /// <summary>
    /// 是否可见
    /// </summary>
    [HideInInspector]
    public bool isVisible;
    /// <summary>
    /// 要超越的前方AI车
    /// </summary>
    [HideInInspector]
    public CarAIController overTaking_AICtrl;
    /// <summary>
    /// 前方的AI车
    /// </summary>
    [HideInInspector]
    public CarAIController forward_AICtrl;
    /// <summary>
    /// AI车管理
    /// </summary>
    [HideInInspector]
    public AICarManager m_AICarManager;
    /// <summary>
    /// 玩家车
    /// </summary>
    [HideInInspector]
    public CarControl m_PlayerCar;


    /// <summary>
    /// 速度
    /// </summary>
    public float speed = 10f;
    /// <summary>
    /// 角速度
    /// </summary>
    public float angularSpeed = 120f;
    /// <summary>
    /// 加速度
    /// </summary>
    public float acceleration = 8f;
    /// <summary>
    /// 最大转向角速度
    /// </summary>
    public float MaxSteerAngle = 45f;
    /// <summary>
    /// 角速度转换速度
    /// </summary>
    public float steerAngleSpeed = 2f;
    /// <summary>
    /// 下一个过渡
    /// </summary>
    private Transition nextTransition = Transition.EveryNormal;


    /// <summary>
    /// 最大等待被救援的时间
    /// </summary>
    public float TimeWaitForRescue = 10f;
    /// <summary>
    /// 最大受到碰撞后停留的时间
    /// </summary>
    public float TimeInAccident = 3f;
    /// <summary>
    /// 所需停车时间
    /// </summary>
    public float TimeParking = 2;
    /// <summary>
    /// 因为检测到特定区域降低速度的时间
    /// </summary>
    public float TimeDeceleration = 5f;
    /// <summary>
    /// 路点偏移量
    /// </summary>
    private float pathPointOffset = 2.5f;
    /// <summary>
    /// 预保存我自己的速度
    /// </summary>
    private Vector3 myVelocity = Vector3.zero;


    /// <summary>
    /// 绝对不可以碰撞的距离
    /// </summary>
    public float maxRayDistance = 10f;
    /// <summary>
    /// DetectForwardHaveAICar reuses this ray and overwrites its origin and direction on every
    /// call.
    /// </summary>
    private Ray ray = new Ray();


    //用于决定是否需要切换状态
    /// <summary>
    /// 车对象与玩家车对象需保存的最小距离,大于这个距离则Destory车AI对象
    /// </summary>
    public float minDistanceFarFromPlayer = 300.0f;
    /// <summary>
    /// 车对象与玩家车对象需保存的最小距离,大于这个距离则Destory车AI对象
    /// </summary>
    public float minSafeDrivingDistanceFarFromPlayer = 50f;
    /// <summary>
    /// 停车状态的开关选项
    /// </summary>
    [Header("IsAcceptSafeDriving")]
    public bool IsAcceptSafeDriving = true;
    // Properties
    public Transition NextTransition
    {
        get { return nextTransition; }
    }

    /// <summary>
    /// 中等速度
    /// </summary>
    public static float middlingSpeed = 12f;





    protected override void Initialize()
    {

    }

    /// <summary>
    /// Runs every frame. Steering is smoothed first, then the distance check may set FarFromPlayer
    /// as the pending transition for the next physics step.
    /// </summary>
    protected override void FSMUpdate()
    {
        CalculationSteerAngle();
        DistanceToPlayer();
    }

    protected override void FSMFixedUpdate()
    {
        // Reason runs before Act. CurrentState is read again for Act, so Act works on whichever
        // state is current once Reason has run.
        if (CurrentState != null)
        {
            CurrentState.Reason(this);
            CurrentState.Act(this);
        }
    }

    /// <summary>
    /// 进入状态
    /// </summary>
    protected override void EnterState()
    {
        CurrentState.Enter(this);
    }


    private void Awake()
    {
        m_rigidbody = gameObject.GetComponent<Rigidbody>();
        navMeshAgent = gameObject.GetComponent<NavMeshAgent>();
        navMeshPath = new NavMeshPath();

        navMeshAgent.speed = speed;//设置此速度只是为了!=0的值 让导航网格持续工作
        navMeshAgent.angularSpeed = angularSpeed;
        navMeshAgent.acceleration = acceleration;
        navMeshAgent.stoppingDistance = 0f;
        // Both distance limits are squared once here because DistanceToPlayer compares against
        // sqrMagnitude, so 300 becomes 90000 and 50 becomes 2500. Awake runs once per instance, so
        // a recycled car is not squared again.
        minDistanceFarFromPlayer *= minDistanceFarFromPlayer;
        minSafeDrivingDistanceFarFromPlayer *= minSafeDrivingDistanceFarFromPlayer;



        // Every listener registered here is unregistered in OnDestroy, so the two lists must be
        // kept in pairs.
        GameControl.RegisterOnPauseListener(OnPauseGame);
        GameControl.RegisterOnResumeListener(OnResumeGame);
    }

    private void OnDestroy()
    {
        GameControl.UnRegisterOnPauseListener(OnPauseGame);
        GameControl.UnRegisterOnResumeListener(OnResumeGame);
    }

    private void OnPauseGame()
    {
        // Only active objects are frozen or woken, so inactive ones are left untouched on both
        // pause and resume.
        if (gameObject.activeSelf)
        {
            // Disabling this component stops FSMUpdate and FSMFixedUpdate, and the agent and
            // rigidbody are frozen with it. OnResumeGame reverses the three steps.
            enabled = false;
            navMeshAgent.enabled = false;
            rigidbody.Sleep();
        }
    }

    private void OnResumeGame()
    {
        if (gameObject.activeSelf)
        {
            navMeshAgent.enabled = true;
            rigidbody.WakeUp();
            enabled = true;
        }
    }

    /// <summary>
    /// 碰撞进入触发
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter(Collision collision)
    {
        // A player hit always becomes ImpactedByPlayer, and OnCollisionExit resets it to
        // EveryNormal when the player car separates.
        if (collision.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
        {
            nextTransition = Transition.ImpactedByPlayer;
            // In safe driving each car counts as one hit per travel, on its first collision.
            if (GameLevelType.SafeDriving == GlobalData.GetGameLevelType() && 0 == OnCollisionEnterCount++)
            {
                SmallGameControl.AddToHitTimes();
            }
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("AICar"))
        {
            // Contact with another AI car counts as an accident only when the forward ray finds
            // something ahead. Otherwise the pending transition is left as it was.
            if (!DetectForwardHaveAICar())
            {
                return;
            }
            nextTransition = Transition.ImpactedByAI;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
        {
            nextTransition = Transition.EveryNormal;
        }
    }
    /// <summary>
    /// 构建状态机
    /// </summary>
    public void ConstructFSM()
    {
        // Registers the state instances held by the manager, so m_AICarManager must be assigned
        // before this is called.
        AddFSMState(m_AICarManager.running);
        AddFSMState(m_AICarManager.inAccident);
        AddFSMState(m_AICarManager.overTaking);
        AddFSMState(m_AICarManager.waitForResure);
        AddFSMState(m_AICarManager.parking);
        AddFSMState(m_AICarManager.destroy);
    }
    /// <summary>
    /// 计算当帧转向角
    /// </summary>
    private void CalculationSteerAngle()
    {
        // Steering is computed only while the agent drives the position. When a state has switched
        // that off, the angle eases back to zero.
        if (navMeshAgent.enabled && navMeshAgent.updatePosition)
        {
            // Vector3.Angle gives an unsigned angle from 0 to 180 degrees between the heading and
            // the direction to the target.
            float angle = Vector3.Angle(targetPosition - transform.position, transform.forward);
            float dirVate = Vector3.Cross(targetPosition - transform.position, transform.forward).y;
            // The sign comes from the y of the cross product of the direction to the target with
            // the heading. A target on the left gives a positive value, which makes the angle
            // negative, so the wheels turn toward the target.
            if (PublicTools.IsFloatGreaterZero(dirVate))
            {
                angle = -angle;
            }
            // The angle is clamped to plus or minus MaxSteerAngle, then approached by a fraction
            // of Time.deltaTime * steerAngleSpeed per frame. At 60 fps with a speed of 2, that
            // closes about 3.3% of the gap each frame.
            angle = Mathf.Clamp(angle, -MaxSteerAngle, MaxSteerAngle);
            steerAngle = Mathf.Lerp(steerAngle, angle, Time.deltaTime * steerAngleSpeed);
        }
        else
        {
            steerAngle = Mathf.Lerp(steerAngle, 0f, Time.deltaTime * steerAngleSpeed);
        }
    }
    /// <summary>
    /// 重置当前路径点
    /// </summary>
    private void ResetCurrentPathPoint()
    {
        // Advances one segment. The checks below handle running off the end of the current set.
        currentIndexAIPoints = nextIndexAIPoints;
        nextIndexAIPoints++;

        // With a positive offset and a queued next set, the switch happens one waypoint early. For
        // example, with pathPointCount 5, moving the next index from 3 to 4 meets 4 >= 4, so the
        // car moves onto the next set heading for its index 1.
        if (pathPointOffset > 0 &&
            nextIndexAIPoints >= aiPathPoints.pathPointCount - 1 &&
            null != nextAIPathPoints)
        {
            aiPathPoints = nextAIPathPoints;
            nextAIPathPoints = null;

            currentIndexAIPoints = 0;
            nextIndexAIPoints = 1;
        }

        // Past the last waypoint, where the next index equals pathPointCount, a queued set takes
        // over from index 0. With no set queued, the index wraps to 0 and ArrivePathEndPoint
        // becomes pending.
        if (nextIndexAIPoints >= aiPathPoints.pathPointCount)
        {
            if (null != nextAIPathPoints)
            {
                aiPathPoints = nextAIPathPoints;
                nextAIPathPoints = null;

                currentIndexAIPoints = 0;
                nextIndexAIPoints = 0;
            }
            else
            {
                nextIndexAIPoints = 0;
                SetNextTransition(Transition.ArrivePathEndPoint);
            }
        }
        // The target sits pathPointOffset units along the waypoint's local right axis. An offset
        // of 2.5 lies 2.5 units to the waypoint's right, and -2.5 lies the same distance to its
        // left.
        targetPosition = pathPointOffset * aiPathPoints.list_Points[nextIndexAIPoints].transform.right + aiPathPoints.list_Points[nextIndexAIPoints].transform.position;
    }

    /// <summary>
    /// 检测距离，决定是否过渡Destory状态
    /// </summary>
    private void DistanceToPlayer()
    {
        // The squared distance avoids a square root and is compared with the limits that Awake
        // squared.
        float distance = (transform.position - m_PlayerCar.transform.position).sqrMagnitude;

        // In the main game, distance alone triggers recycling. For example, 301 units gives 90601
        // >= 90000.
        if (GameLevelType.MainGame == GlobalData.GetGameLevelType() &&
            minDistanceFarFromPlayer <= distance)
        {
            SetNextTransition(Transition.FarFromPlayer);
        }
        // In safe driving the car must also be off screen. A car 60 units away (3600 >= 2500) is
        // recycled only once CarAIDetectVisible has cleared isVisible.
        if (GameLevelType.SafeDriving == GlobalData.GetGameLevelType() &&
            minSafeDrivingDistanceFarFromPlayer <= distance &&
            !isVisible)
        {
            SetNextTransition(Transition.FarFromPlayer);
        }
    }
    /// <summary>
    /// 计算路径 是否丢失
    /// </summary>
    public bool CheckCalculatePath()
    {
        Vector3 vec = transform.position;
        vec.y = 1f;

        // The query starts from the car's position with its height set to 1 and uses area mask -1,
        // so every area is allowed. The result is stored in navMeshPath for SetNavMeshAgentPath,
        // so this must run before that call.
        bool returnResult = NavMesh.CalculatePath(vec, targetPosition, -1, navMeshPath);

        if (!returnResult)
        {
            nextTransition = Transition.GetLost;
        }
        return returnResult;
    }
    public void SetNavMeshAgentPath()
    {
        navMeshAgent.SetPath(navMeshPath);
    }
    /// <summary>
    /// 关闭导航网格控制
    /// </summary>
    public void CloseNavMeshAgent()
    {
        // Stopping the agent and releasing position and rotation lets a state move the car through
        // the rigidbody or transform. CalculationSteerAngle and CarAIVisualShow both read
        // updatePosition to tell which mode is active.
        navMeshAgent.Stop();
        navMeshAgent.updatePosition = false;
        navMeshAgent.updateRotation = false;
    }
    /// <summary>
    /// 打开导航网格
    /// </summary>
    public void OpenNavMeshAgent()
    {
        // Undoes CloseNavMeshAgent step for step and gives position and rotation back to the
        // agent.
        navMeshAgent.Resume();
        navMeshAgent.updatePosition = true;
        navMeshAgent.updateRotation = true;
    }

    public void SetNextTransition(Transition transition)
    {
        nextTransition = transition;
    }

    /// <summary>
    /// 寻找添加起点后，用于定位的整条AI路点的配置脚本
    /// </summary>
    /// <param name="isSetPosition">一定要需要设置Position，否则到达下一个路点会抖动</param>
    public void FindCurrentPathPoint(bool isSetPosition = true)
    {
        // Compares the car's distance from the current waypoint with the length of the current
        // segment. A distance longer than the segment plus 3 means the car has passed the next
        // waypoint.
        float distanceMeToCurrent = Vector3.Distance(transform.position, aiPathPoints.list_PointPositions[currentIndexAIPoints]);
        float distanceLine = Vector3.Distance(aiPathPoints.list_PointPositions[currentIndexAIPoints], aiPathPoints.list_PointPositions[nextIndexAIPoints]);

        //这个偏差3f有可能会更大
        int countWhile = 0;
        // Example: current waypoint at x 0, next at x 10, car at x 20. Since 20 > 13, the indices
        // advance once. If the new segment runs from x 10 to x 20, the check becomes 10 > 13 and
        // the loop stops.
        while (distanceMeToCurrent > distanceLine + 3f)
        {
            ResetCurrentPathPoint();

            // The car is teleported onto each passed waypoint, keeping its own height, so it moves
            // along the path together with the indices.
            if (isSetPosition)
            {
                Vector3 vec = aiPathPoints.list_PointPositions[nextIndexAIPoints];
                vec.y = transform.position.y;
                transform.position = vec;
            }

            distanceMeToCurrent = Vector3.Distance(transform.position, aiPathPoints.list_PointPositions[currentIndexAIPoints]);
            distanceLine = Vector3.Distance(aiPathPoints.list_PointPositions[currentIndexAIPoints], aiPathPoints.list_PointPositions[nextIndexAIPoints]);
            countWhile++;
            // The loop gives up after one more pass than there are waypoints, so it always ends
            // even if the condition never clears.
            if (countWhile > aiPathPoints.list_PointPositions.Count)
            {
                break;
            }
        }
    }



    /// <summary>
    /// 保存前方超越AI车对象的AIControl
    /// </summary>
    /// <param name="aiCtrl"></param>
    public void SetOverTakingAICtrl(CarAIController aiCtrl)
    {
        // A null argument keeps the car stored before.
        if (null != aiCtrl)
        {
            overTaking_AICtrl = aiCtrl;
        }
    }
    /// <summary>
    /// 保存前方超AI车对象的AIControl
    /// </summary>
    /// <param name="aiCtrl"></param>
    public void SetForwardAICtrl(CarAIController aiCtrl)
    {
        if (null != aiCtrl)
        {
            forward_AICtrl = aiCtrl;
        }
    }
    /// <summary>
    /// 降低速度
    /// </summary>
    /// <param name="_speed">降速到的最多数值</param>
    public void ReduceSpeed(float _speed)
    {
        // RecoveryOriginSpeed restores the lowered speed after one second and again after
        // TimeDeceleration seconds. It is invoked by a string name, so a rename of that method
        // must be matched here.
        navMeshAgent.speed = _speed;
        Invoke("RecoveryOriginSpeed", 1f);
        Invoke("RecoveryOriginSpeed", TimeDeceleration);
    }

    /// <summary>
    /// 恢复Running状态
    /// </summary>
    public void RecoveryRunning()
    {
        SetNextTransition(Transition.EveryNormal);
    }
    /// <summary>
    /// 恢复原始速度
    /// </summary>
    public void RecoveryOriginSpeed()
    {
        navMeshAgent.speed = speed;
    }


    /// <summary>
    /// 结束行动
    /// </summary>
    public void EndTravel()
    {
        // Hands the car back to the manager, then disables this component, the agent and the
        // physics body. StartTravel undoes each of these steps.
        m_AICarManager.recycle(this);

        this.enabled = false;
        navMeshAgent.enabled = false;
        this.rigidbody.Sleep();
    }
    /// <summary>
    /// 开始行动
    /// </summary>
    public void StartTravel()
    {
        // The car starts flagged visible, so the safe-driving recycle check cannot fire until the
        // camera reports it hidden. Making EveryNormal pending is what lets StateDestroy.Reason
        // leave.
        isVisible = true;
        this.rigidbody.WakeUp();
        navMeshAgent.enabled = true;
        this.enabled = true;
        OnCollisionEnterCount = 0;
        SetNextTransition(Transition.EveryNormal);
    }
    /// <summary>
    /// 设置出生点
    /// </summary>
    public void SetBrithPoint(AIPathPoints _aiPathPoints, int _currentIndexAIPoints)
    {
        aiPathPoints = _aiPathPoints;
        currentIndexAIPoints = _currentIndexAIPoints;


        // Single-lane paths and cars at or above middlingSpeed (12) spawn with a negative offset,
        // and all others with a positive one. The default speed of 10 on a multi-lane path gives
        // +2.5.
        if (aiPathPoints.carLaneType == AIPathPoints.CarLaneType.SingleLane || middlingSpeed <= speed)
        {
            pathPointOffset = -Mathf.Abs(pathPointOffset);
        }
        else
        {
            pathPointOffset = Mathf.Abs(pathPointOffset);
        }


        // The car is placed at the offset spawn point at height 1.2 and turned to face along the
        // segment toward the following waypoint.
        Vector3 targetPos = pathPointOffset * aiPathPoints.list_Points[currentIndexAIPoints].transform.right + aiPathPoints.list_Points[currentIndexAIPoints].transform.position;
        targetPos.y = 1.2f;
        transform.position = targetPos;
        transform.forward = (aiPathPoints.list_Points[currentIndexAIPoints + 1].transform.position - aiPathPoints.list_Points[currentIndexAIPoints].transform.position).normalized;

        nextIndexAIPoints = currentIndexAIPoints + 1;
        if (nextIndexAIPoints >= aiPathPoints.pathPointCount)
        {
            nextIndexAIPoints = -1;
        }
        targetPosition = pathPointOffset * aiPathPoints.list_Points[nextIndexAIPoints].transform.right + aiPathPoints.list_Points[nextIndexAIPoints].transform.position;
    }

    /// <summary>
    /// 设置需要添加的下一个路点集，在完成当前路点集走完后自动添加
    /// </summary>
    /// <param name="_aiPathPoints"></param>
    public void SetNextAIPathPoints(AIPathPoints _aiPathPoints)
    {
        nextAIPathPoints = _aiPathPoints;
    }

    /// <summary>
    /// 检测是否到达目标点
    /// </summary>
    public void DetectArriveTargetPosition()
    {
        // A waypoint counts as reached once the agent's remaining distance drops below the size of
        // the offset, 2.5 by default.
        if (navMeshAgent.remainingDistance < Mathf.Abs(pathPointOffset))
        {
            ResetCurrentPathPoint();
        }
    }

    /// <summary>
    /// 检测超车条件
    /// </summary>
    public bool DetectOverTakingCondition()
    {
        // Requires overTaking_AICtrl to be set, which CarAITriggerForwardPark does before it
        // requests FrontAICarNormal. Only cars on the same path set are compared.
        if (GameLevelType.MainGame == GlobalData.GetGameLevelType())
        {
            //如果这两辆车 正在同一富集路点上
            if (overTaking_AICtrl.aiPathPoints == aiPathPoints)
            {
                // In the main game, overtaking is allowed only when this car is faster and the car
                // ahead uses a positive offset. Otherwise this car follows at 80% of the car
                // ahead's configured speed, for example 8 behind a car set to 10.
                if (speed > overTaking_AICtrl.speed &&
                    overTaking_AICtrl.pathPointOffset > 0f)
                {
                    return true;
                }

                SetNextTransition(Transition.FrontAICarNoNormal);
                ReduceSpeed(overTaking_AICtrl.speed * 0.8f);
                return false;
            }
            else
            {
                return false;
            }
        }
        else
        {
            // Outside the main game, overtaking is never started. The car always slows to 80% of
            // the car ahead's current agent speed, and a faster car with a positive offset
            // switches to the negative side, which applies from its next target.
            if (overTaking_AICtrl.aiPathPoints == aiPathPoints)
            {
                SetNextTransition(Transition.FrontAICarNoNormal);
                ReduceSpeed(overTaking_AICtrl.navMeshAgent.speed * 0.8f);

                if (speed > overTaking_AICtrl.speed &&
                    pathPointOffset > 0f)
                {
                    pathPointOffset = -Mathf.Abs(pathPointOffset);
                }
            }
        }
        return false;

    }

    /// <summary>
    /// 检测前方是否有AI车辆
    /// </summary>
    public bool DetectForwardHaveAICar()
    {
        //目前不需要检测高度
        ray.origin = transform.position + 4f * transform.forward;
        // The ray starts 4 units ahead of the car's pivot and reaches maxRayDistance further, so
        // with the defaults it covers 4 to 14 units ahead.
        ray.direction = transform.forward;
        // 检测是否射中对象
        if (Physics.Raycast(ray, out hitInfo, maxRayDistance, detectLayer))
        {
            // Any hit on detectLayer returns true, even without a CarAIController. forward_AICtrl
            // is replaced only when a controller is found in the hit's parents, so it may still
            // name an earlier car.
            CarAIController carAIController = hitInfo.transform.GetComponentInParent<CarAIController>();
            if (null != carAIController)
            {
                SetForwardAICtrl(carAIController);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检测当前AI是否正迎面撞上了前方的AI车辆
    /// </summary>
    public bool DetectMeetForwardAICar()
    {
        if (null == forward_AICtrl)
        {
            return false;
        }
        // An angle above 90 degrees between the two headings means the cars point roughly opposite
        // ways, for example 180 degrees when head-on.
        if (Vector3.Angle(forward_AICtrl.transform.forward, transform.forward) > 90f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 把时间清零
    /// </summary>
    public void ReturnToZeroPastTime()
    {
        pastTime = 0f;
    }
    public float GetPastTime()
    {
        return pastTime;
    }
    /// <summary>
    /// 记录当前速度
    /// </summary>
    public void RecordCurrentVelocity()
    {
        myVelocity = navMeshAgent.velocity;
    }
    /// <summary>
    /// 运行Parking
    /// </summary>
    public void RunningParking()
    {
        // pastTime rises by deltaTime / TimeParking, so it reaches 1 after TimeParking seconds.
        // With 2 seconds and 0.02-second steps that takes 100 steps, after which Lerp's clamp
        // holds the velocity at zero.
        pastTime += Time.deltaTime * (1f / TimeParking);
        m_rigidbody.velocity = Vector3.Lerp(myVelocity, Vector3.zero, pastTime);
    }
    public void RunningInAccident()
    {
        // While the player's hit is still pending, the timer stays at zero, so the TimeInAccident
        // countdown starts only once the player car separates.
        if (NextTransition == Transition.ImpactedByPlayer)
        {
            pastTime = 0f;
        }
        else
        {
            pastTime += Time.deltaTime;
        }
    }
    public void RunningWaitForRescue()
    {
        pastTime += Time.deltaTime;
    }

    /// <summary>
    /// Progress flags for the three overtaking legs, reset by StateOverTaking.Enter. When all three
    /// are true, StateOverTaking.Reason ends the manoeuvre.
    /// </summary>
    [HideInInspector]
    public bool stageOne, stageTwo, stageThree;
    /// <summary>
    /// Running过超车
    /// </summary>
    public void RunningOverTaking()
    {
        // The manoeuvre continues only while the car ahead stays on the same path set and has
        // nothing pending but EveryNormal.
        if (overTaking_AICtrl.aiPathPoints == aiPathPoints &&
            overTaking_AICtrl.NextTransition == Transition.EveryNormal)
        {
            Vector3 vec = Vector3.one;
            Vector3 target_Pos = Vector3.zero;
            if (!stageOne)
            {
                // First leg: a point 5 units to the left of the car ahead and 3 units behind it,
                // at this car's height. The leg is done once the car is within 1 unit of it.
                target_Pos = overTaking_AICtrl.transform.position + 5f * -overTaking_AICtrl.transform.right + 3f * -overTaking_AICtrl.transform.forward;
                target_Pos.y = transform.position.y;
                vec = target_Pos - transform.position;
                if (vec.magnitude < 1f)
                {
                    stageOne = true;
                }
            }
            else if (!stageTwo)
            {
                // Second leg: still 5 units to the car ahead's left, but now 6 units in front of
                // it.
                target_Pos = overTaking_AICtrl.transform.position + 5f * -overTaking_AICtrl.transform.right + 6f * overTaking_AICtrl.transform.forward;
                target_Pos.y = transform.position.y;
                vec = target_Pos - transform.position;
                if (vec.magnitude < 1f)
                {
                    stageTwo = true;
                }
            }
            else if (!stageThree)
            {
                // Third leg: back in line, 15 units ahead of the car ahead.
                target_Pos = overTaking_AICtrl.transform.position + 15f * overTaking_AICtrl.transform.forward;
                target_Pos.y = transform.position.y;
                vec = target_Pos - transform.position;
                if (vec.magnitude < 1f)
                {
                    stageThree = true;
                }
            }
            else
            {
                SetNextTransition(Transition.EveryNormal);
            }
            // Each physics step moves the body toward the leg's point at 1.2 times its speed,
            // which is 12 units a second at the default speed of 10, and turns the heading part of
            // the way toward that point.
            m_rigidbody.MovePosition(transform.position + vec.normalized * Time.deltaTime * speed * 1.2f);
            transform.forward = Vector3.Lerp(transform.forward, vec.normalized, Time.deltaTime * steerAngleSpeed);
        }
        else
        {
            // If the car ahead leaves the path set or gets another pending transition, all stages
            // are marked done so StateOverTaking.Reason ends the manoeuvre on the next step.
            stageOne = stageTwo = stageThree = true;
        }
    }
    /// <summary>
    /// 移动触发(为是否需要改变岔路口下一个路径点集而使用,由CarAITRigger调用)
    /// </summary>
    /// <param name="other"></param>
    public void MyOnTriggerEnter(Collider other)
    {
        // Crossing choices apply only in the main game.
        if (GameLevelType.MainGame != GlobalData.GetGameLevelType())
        {
            return;
        }

        //是路口交叉点
        if (other.gameObject.CompareTag(TagManage.CrossingDetect))
        {
            AICrossingDetectAIEnter aiCrossingDetectAIEnter = other.transform.GetComponent<AICrossingDetectAIEnter>();
            if (aiCrossingDetectAIEnter)
            {
                bool isOutSide = false;
                float oldOffset = pathPointOffset;
                // The crossing picks the next path set for this detector id and reports through
                // isOutSide which side to drive on. True gives a positive offset.
                nextAIPathPoints = aiCrossingDetectAIEnter.m_AICrossing.GetAIPathPoints(ref isOutSide, aiCrossingDetectAIEnter.crossingDetectID);

                pathPointOffset = isOutSide ? (Mathf.Abs(pathPointOffset)) : (-Mathf.Abs(pathPointOffset));
                // When the side changes, the indices are re-synced without moving the car, and the
                // current target is rebuilt with the new offset.
                if (oldOffset != pathPointOffset)
                {
                    FindCurrentPathPoint(false);

                    targetPosition = pathPointOffset * aiPathPoints.list_Points[nextIndexAIPoints].transform.right + aiPathPoints.list_Points[nextIndexAIPoints].transform.position;
                }
            }
        }
    }
}
