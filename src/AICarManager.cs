/*
 * Keeps the traffic around the player car. It holds the state objects that every traffic car
 * shares and registers once where each transition leads. While traffic is wanted (the main game in
 * traffic mode, or a safe-driving game with its settings) it brings one car a frame onto a
 * waypoint between minBirthDistance and maxBirthDistance from the player, until the count is
 * reached: a recycled car first, else a new one from ResourcesManage.path_PerfabAICars. Cars hand
 * themselves back through recycle when they leave the player's surroundings or reach the end of
 * their path.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AI车管理
/// </summary>
public class AICarManager : Singleton<AICarManager>
{
    #region 全局变量 Global Variable
    /// <summary>
    /// 主游戏中同时行驶的AI车数量
    /// </summary>
    public int maxAICarCount = 10;
    /// <summary>
    /// 出生点离玩家车的最小距离
    /// </summary>
    public float minBirthDistance = 80f;
    /// <summary>
    /// 出生点离玩家车的最大距离(小于AI车的回收距离)
    /// </summary>
    public float maxBirthDistance = 200f;

    /// <summary>
    /// 所有AI车共用的状态
    /// </summary>
    [HideInInspector]
    public StateRunning running;
    [HideInInspector]
    public StateInAccident inAccident;
    [HideInInspector]
    public StateOverTaking overTaking;
    [HideInInspector]
    public StateWaitForRescue waitForResure;
    [HideInInspector]
    public StateParking parking;
    [HideInInspector]
    public StateDestroy destroy;

    /// <summary>
    /// 玩家车
    /// </summary>
    private CarControl m_PlayerCar;
    /// <summary>
    /// 安全驾驶小游戏的AI车设置
    /// </summary>
    private AISafeDriving m_AISafeDriving;
    /// <summary>
    /// 场景中的路点集
    /// </summary>
    private AIPathPoints[] list_AIPathPoints;
    /// <summary>
    /// 行驶中的AI车
    /// </summary>
    private List<CarAIController> list_RunningCars = new List<CarAIController>();
    /// <summary>
    /// 已回收的AI车
    /// </summary>
    private List<CarAIController> list_RecycledCars = new List<CarAIController>();
    #endregion

    #region Unity Base
    /// <summary>
    /// The transition map is static and shared by every state, so it is filled once.
    /// </summary>
    static AICarManager()
    {
        FSMState.AddTransition(Transition.EveryNormal, FSMStateID.Running);
        FSMState.AddTransition(Transition.ImpactedByPlayer, FSMStateID.InAccident);
        FSMState.AddTransition(Transition.ImpactedByAI, FSMStateID.InAccident);
        FSMState.AddTransition(Transition.FrontPlayerCar, FSMStateID.Parking);
        FSMState.AddTransition(Transition.FrontTrafficLights, FSMStateID.Parking);
        FSMState.AddTransition(Transition.FrontAICarNoNormal, FSMStateID.Parking);
        FSMState.AddTransition(Transition.FrontAICarNormal, FSMStateID.OverTaking);
        FSMState.AddTransition(Transition.GetLost, FSMStateID.WaitForRescue);
        FSMState.AddTransition(Transition.ArrivePathEndPoint, FSMStateID.Destroy);
        FSMState.AddTransition(Transition.FarFromPlayer, FSMStateID.Destroy);
    }

    protected override void InitOnAwake()
    {
        running = new StateRunning();
        inAccident = new StateInAccident();
        overTaking = new StateOverTaking();
        waitForResure = new StateWaitForRescue();
        parking = new StateParking();
        destroy = new StateDestroy();
    }

    private void Start()
    {
        list_AIPathPoints = FindObjectsOfType<AIPathPoints>();
    }

    private void Update()
    {
        // The main game has traffic only in traffic mode, and a safe-driving game only with its
        // settings. Other small games have none.
        AIPathPoints[] paths = null;
        int carCount = 0;
        if (GameLevelType.MainGame == GlobalData.GetGameLevelType() &&
            SceneAIType.TrafficMode == GlobalData.CurrentSceneAIType)
        {
            paths = list_AIPathPoints;
            carCount = maxAICarCount;
        }
        else if (GameLevelType.SafeDriving == GlobalData.GetGameLevelType() && null != m_AISafeDriving)
        {
            paths = m_AISafeDriving.list_AIPathPoints;
            carCount = m_AISafeDriving.maxAICarCount;
        }

        if (null == m_PlayerCar || null == paths || list_RunningCars.Count >= carCount)
        {
            return;
        }
        CreateAICar(paths);
    }
    #endregion

    #region 生成与回收
    /// <summary>
    /// 在离玩家车合适距离的路点上放出一辆AI车
    /// </summary>
    private void CreateAICar(AIPathPoints[] paths)
    {
        // Every waypoint but the last of a set can be a birth point, since the car faces the
        // waypoint after it.
        Vector3 playerPosition = m_PlayerCar.transform.position;
        List<KeyValuePair<AIPathPoints, int>> list_BirthPoints = new List<KeyValuePair<AIPathPoints, int>>();
        foreach (AIPathPoints aiPathPoints in paths)
        {
            for (int i = 0; i < aiPathPoints.pathPointCount - 1; i++)
            {
                float distance = Vector3.Distance(aiPathPoints.list_PointPositions[i], playerPosition);
                if (distance >= minBirthDistance && distance <= maxBirthDistance)
                {
                    list_BirthPoints.Add(new KeyValuePair<AIPathPoints, int>(aiPathPoints, i));
                }
            }
        }
        if (list_BirthPoints.Count == 0)
        {
            return;
        }

        KeyValuePair<AIPathPoints, int> birthPoint = list_BirthPoints[Random.Range(0, list_BirthPoints.Count)];
        CarAIController carAIController = GetAICar();
        carAIController.SetBrithPoint(birthPoint.Key, birthPoint.Value);
        carAIController.StartTravel();
    }

    /// <summary>
    /// 取一辆已回收的AI车,没有则新建一辆
    /// </summary>
    private CarAIController GetAICar()
    {
        CarAIController carAIController;
        if (list_RecycledCars.Count > 0)
        {
            int index = Random.Range(0, list_RecycledCars.Count);
            carAIController = list_RecycledCars[index];
            list_RecycledCars.RemoveAt(index);
            carAIController.gameObject.SetActive(true);
        }
        else
        {
            string path = ResourcesManage.path_PerfabAICars[Random.Range(0, ResourcesManage.path_PerfabAICars.Length)];
            carAIController = Instantiate(Resources.Load(path, typeof(CarAIController))) as CarAIController;
            carAIController.m_AICarManager = this;
            carAIController.ConstructFSM();
        }
        carAIController.m_PlayerCar = m_PlayerCar;
        list_RunningCars.Add(carAIController);
        return carAIController;
    }

    /// <summary>
    /// 回收AI车(由CarAIController.EndTravel调用)
    /// </summary>
    public void recycle(CarAIController carAIController)
    {
        if (list_RunningCars.Remove(carAIController))
        {
            list_RecycledCars.Add(carAIController);
        }
        carAIController.gameObject.SetActive(false);
    }

    /// <summary>
    /// 回收所有行驶中的AI车
    /// </summary>
    public void recycleAll()
    {
        // Each car is put into the destroy state first, so StartTravel brings it back to running
        // as it does for a car that recycled itself.
        foreach (CarAIController carAIController in list_RunningCars.ToArray())
        {
            carAIController.PerformTransition(Transition.FarFromPlayer);
            carAIController.EndTravel();
        }
    }
    #endregion

    #region 设置
    /// <summary>
    /// 设置玩家车,AI车按它回收
    /// </summary>
    public void setPlayerCar(CarControl playerCar)
    {
        m_PlayerCar = playerCar;
        // Recycled cars are given the player car again when they come back.
        foreach (CarAIController carAIController in list_RunningCars)
        {
            carAIController.m_PlayerCar = playerCar;
        }
    }

    /// <summary>
    /// 设置安全驾驶小游戏的AI车设置
    /// </summary>
    public void setAISafeDriving(AISafeDriving aiSafeDriving)
    {
        m_AISafeDriving = aiSafeDriving;
    }
    #endregion
}
