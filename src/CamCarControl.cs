/*
 * Scene-wide camera switcher for a race: it binds the follow camera to the player's car, chooses
 * which anchor on the car the follow camera tracks, and toggles between the follow camera, the
 * intro fly-through and the spectator view. Switching enables one component and disables the
 * follow camera. Closing either extra view re-enables following and resnaps it to the car. Pause
 * and resume callbacks registered on awake freeze only the free-turn follow mode.
 */
using UnityEngine;

public class CamCarControl : Singleton<CamCarControl>
{
	/// <summary>
	/// 跟随摄像机
	/// </summary>
	public CamSmoothFollow m_camSmoothFollow;
	/// <summary>
	/// 开场动画摄像机
	/// </summary>
	public CamSeeScene m_camSeeScene;
	/// <summary>
	/// 观战摄像机
	/// </summary>
	public CamWatchScene m_camWatchScene;
	
	[HideInInspector]
	public CarControl car_CarControl;
	[HideInInspector]
	public CarCamera car_CarCamera;

	protected override void InitOnAwake()
	{
		// Paired with the unregistration in OnDestroy, so the game-control listener lists never
		// keep a destroyed instance.
		GameControl.RegisterOnPauseListener(OnPauseGame);
		GameControl.RegisterOnResumeListener(OnResumeGame);
	}

	void OnDestroy()
	{
		GameControl.UnRegisterOnPauseListener(OnPauseGame);
		GameControl.UnRegisterOnResumeListener(OnResumeGame);
	}
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="carControl">玩家车.</param>
	public void Init(CarControl carControl)
	{
		// A null car leaves every camera untouched.
		if (null == carControl) return;
		car_CarControl = carControl;
		car_CarCamera = car_CarControl.gameObject.GetComponent<CarCamera>();
		m_camSmoothFollow.Init(car_CarControl);
		// Order matters: SetCameraType needs car_CarCamera from the line above, and the two Close
		// calls leave the follow camera enabled and reset to the chosen target.
		SetCameraType();
		CloseSeeScene();
		CloseWatchScene();
	}
	/// <summary>
	/// 设置摄像机模式
	/// </summary>
	public void SetCameraType()
	{
		// Without a CarCamera on the car, the follow camera keeps its current mode and target.
		if (null == car_CarCamera) return;
        m_camSmoothFollow.carCameraType = car_CarCamera.carCameraType;
		// The child camera is hidden for every mode and shown again only for LockInside below. The
		// pivot's crash offset is cleared so a new view starts unshaken.
		m_camSmoothFollow.childCamera.gameObject.SetActive(false);
		//初始化所有摄像机位置
		m_camSmoothFollow.pivot.transform.localPosition = Vector3.zero;
        switch (m_camSmoothFollow.carCameraType)
        {
            case CarCameraType.FreeTurn:
                m_camSmoothFollow.target = car_CarCamera.cameraLookPosition;
                break;
            case CarCameraType.LockBack:
                m_camSmoothFollow.target = car_CarCamera.cameraLockBack;
                break;
            case CarCameraType.LockInside:
                m_camSmoothFollow.target = car_CarCamera.cameraLockInside;
                m_camSmoothFollow.childCamera.gameObject.SetActive(true);
                break;
            case CarCameraType.LockSideView:
                m_camSmoothFollow.target = car_CarCamera.cameraLockSideView;
                break;
            case CarCameraType.LockSelfAround:
                m_camSmoothFollow.target = car_CarCamera.cameraLockSelfAround;
                break;
            default:
                break;
        }
		
	}
	/// <summary>
	/// 暂停摄像机自由旋转
	/// </summary>
	void OnPauseGame()
	{
		// Locked modes keep copying their anchor while paused; only free-turn following stops.
		if(m_camSmoothFollow.carCameraType == CarCameraType.FreeTurn)
		m_camSmoothFollow.enabled = false;
	}
	/// <summary>
	/// 恢复摄像机自由旋转
	/// </summary>
	void OnResumeGame()
	{
		// The intro fly-through and the spectator view keep the view until they are closed.
		if(m_camSmoothFollow.carCameraType == CarCameraType.FreeTurn && !m_camSeeScene.enabled && !m_camWatchScene.enabled)
		m_camSmoothFollow.enabled = true;
	}
		/// <summary>
		/// 开启扫视场景
		/// </summary>
	public void OpenSeeScene()
	{
		m_camSeeScene.enabled = true;
		m_camSmoothFollow.enabled = false;
	}
	/// <summary>
	/// 关闭扫视场景
	/// </summary>
	public void CloseSeeScene()
	{
		m_camSeeScene.enabled = false;
		m_camSmoothFollow.enabled = true;
		// Without this, the follow camera would lerp from the height and yaw it had before the
		// fly-through instead of starting behind the car.
		m_camSmoothFollow.RecoveryOrigin();
	}

    /// <summary>
    /// 开启全局观战
    /// </summary>
    public void OpenWatchScene()
    {
        m_camWatchScene.enabled = true;
        m_camSmoothFollow.enabled = false;
        m_camWatchScene.Init();
    }
    /// <summary>
    /// 关闭全局观战
    /// </summary>
    public void CloseWatchScene()
    {
        m_camWatchScene.enabled = false;
        m_camSmoothFollow.enabled = true;
        m_camSmoothFollow.RecoveryOrigin();
    }
}
