/*
 * Switches control between the player's persistent car and a temporary small-game car. Start finds
 * or spawns the player car and points the camera, play UI and AI manager at it. StartSmallGame
 * spawns the small-game car, hides the player car and retargets the same systems. RestartSmallGame
 * only repositions the small-game car, and FinishSmallGame destroys it and restores the player
 * car. Pause and resume are static events that other code subscribes to and that setPause and
 * setResume raise.
 */
using UnityEngine;
/// <summary>
/// 游戏主控制器
/// </summary>
public class GameControl : Singleton<GameControl>
{
    #region 全局变量 Global Variable

    /// <summary>
    /// 主角汽车控制器
    /// </summary>
    public CarControl currentCarControl;
    /// <summary>
    /// 小游戏创建出来的汽车
    /// </summary>
    public CarControl smallGameCar;
    /// <summary>
    /// 游戏暂停事件
    /// </summary>
    private static System.Action OnPauseGame;
    /// <summary>
    /// 游戏继续事件
    /// </summary>
    private static System.Action OnResumeGame;
    #endregion

    #region Unity Base
    private void Start()
    {
        Debug.Log("GameController-Start");

        Platform.ShowFullScreenSmall();
        //生成游戏控制角色
        currentCarControl = FindObjectOfType<CarControl>();
        // A car that survived from an earlier scene load is reused, and a new one is loaded only
        // when none is found. FindObjectOfType returns active objects only.
        if (null == currentCarControl)
        {
            // Car IDs are 1-based, so car ID 1 loads the prefab at path index 0.
            currentCarControl = Instantiate(Resources.Load(ResourcesManage.path_PerfabCars[GameData.GetPlayerCarID() - 1], typeof(CarControl))) as CarControl;//生成游戏默认车
            CarSetting currentCarSetting = currentCarControl.gameObject.GetComponent<CarSetting>();
            if (null != currentCarSetting)
            {
                currentCarSetting.SetPosition(GarageManage.CurrentGarage.originPosition, GarageManage.CurrentGarage.originEulerAngles, false);//生成车的位置
            }
            // The car is kept across scene loads, so the next Start finds it instead of spawning
            // another.
            GameObject.DontDestroyOnLoad(currentCarControl.gameObject);
        }

        //设置相机对像
        CamCarControl.Instance.Init(currentCarControl);
        UIPlay.Instance.setCarUIInteractive(currentCarControl);

        //获取敌对车
        if (AICarManager.Instance)
        {
            AICarManager.Instance.setPlayerCar(currentCarControl);
        }

        //激活游戏角色
        currentCarControl.gameObject.SetActive(true);
    }

    public void StartSmallGame()
    {
        Debug.Log("GameController-StartSmallGame");

        Platform.ShowFullScreenSmall();
        //生成小游戏控制角色
        smallGameCar = Instantiate(Resources.Load(ResourcesManage.path_PerfabSmallGameCar, typeof(CarControl))) as CarControl;
        // The small-game type's numeric value is cast straight to GameLevelType, so the two enums
        // must share values for this to map.
        GlobalData.SetGameLevelType((GameLevelType)SmallGameControl.GetCurrentSmallGameInfo().smallGameType);

        // Only one car is active at a time. The player car is hidden rather than destroyed, so
        // FinishSmallGame can re-enable it.
        currentCarControl.gameObject.SetActive(false);
        smallGameCar.gameObject.SetActive(true);
        smallGameCar.gameObject.GetComponent<CarSetting>().SetPosition(SmallGameControl.GetCurrentSmallGameInfo().tranSmallCarPosition, true);
        // OnCloseEngine is called right after placement, before the camera and UI are handed the
        // new car.
        smallGameCar.OnCloseEngine();

        //设置相机对像
        CamCarControl.Instance.Init(smallGameCar);
        UIPlay.Instance.setCarUIInteractive(smallGameCar);

        SmallGameControl.SmallGameStart();

        //获取敌对车
        if (AICarManager.Instance)
        {
            // AI cars are recycled before the manager is pointed at the small-game car and given
            // the small game's safe-driving setting.
            AICarManager.Instance.recycleAll();
            AICarManager.Instance.setPlayerCar(smallGameCar);
            AICarManager.Instance.setAISafeDriving(SmallGameControl.GetCurrentAISafeDriving());
        }

        CamCarControl.Instance.OpenSeeScene();
        TreasureBoxControl.Instance.HideTreasureBoxs();
    }

    /// <summary>
    /// Relies on StartSmallGame having created smallGameCar. It moves that car back to the small
    /// game's start point and recycles AI cars without spawning anything.
    /// </summary>
    public void RestartSmallGame()
    {
        Debug.Log("GameController-RestartSmallGame");
        smallGameCar.gameObject.GetComponent<CarSetting>().SetPosition(SmallGameControl.GetCurrentSmallGameInfo().tranSmallCarPosition, true);
        SmallGameControl.SmallGameRestart();

        if (AICarManager.Instance)
        {
            AICarManager.Instance.recycleAll();
        }
    }

    public void FinishSmallGame()
    {
        Debug.Log("GameController-FinnishedSmallGame");

        Platform.ShowFullScreenSmall();

        GlobalData.SetGameLevelType(GameLevelType.Normal);

        //销毁小游戏控制角色
        Destroy(smallGameCar.gameObject);

        //激活游戏角色
        currentCarControl.gameObject.SetActive(true);
        // The player car returns to the position stored in the current small-game info, which is
        // read here before SmallGameFinish is called.
        currentCarControl.gameObject.GetComponent<CarSetting>().SetPosition(SmallGameControl.GetCurrentSmallGameInfo().tranCurrentCarPosition, true);

        //设置相机对像
        CamCarControl.Instance.Init(currentCarControl);
        UIPlay.Instance.setCarUIInteractive(currentCarControl);
        //获取敌对车
        if (AICarManager.Instance)
        {
            AICarManager.Instance.recycleAll();
            AICarManager.Instance.setPlayerCar(currentCarControl);
        }

        SmallGameControl.SmallGameFinish();
        TreasureBoxControl.Instance.ShowTreasureBoxs();
    }

    public void setPause()
    {
        // The static event is null until something subscribes, so the check avoids invoking it
        // with no listeners.
        if (null != OnPauseGame)
        {
            OnPauseGame();
        }
    }
    public void setResume()
    {
        if (null != OnResumeGame)
        {
            OnResumeGame();
        }
    }

    /// <summary>
    /// The events are static, so subscriptions outlive any single GameControl instance and must be
    /// removed by the subscriber.
    /// </summary>
    public static void RegisterOnPauseListener(System.Action listener)
    {
        OnPauseGame += listener;
    }
    public static void UnRegisterOnPauseListener(System.Action listener)
    {
        OnPauseGame -= listener;
    }

    public static void RegisterOnResumeListener(System.Action listener)
    {
        OnResumeGame += listener;
    }
    public static void UnRegisterOnResumeListener(System.Action listener)
    {
        OnResumeGame -= listener;
    }
    #endregion
}
