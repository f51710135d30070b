/*
 * Chooses the car's camera view and shows the matching car model. setCameraType first resets to
 * the exterior model with the interior and orbit cameras off. It then turns on what the current
 * view needs and, when that singleton exists, tells CamCarControl. Views change by cycling, by the
 * orbit open and close pair, when a small game starts, and on enable, pause and resume.
 */
using UnityEngine;

public class CarCamera : MonoBehaviour {
	
	public Transform	cameraLookPosition;
	public Transform	cameraLockBack;
	public Transform	cameraLockInside;
	public Transform	cameraLockSideView;
	public Transform	cameraLockSelfAround;

	public CarCameraType carCameraType = CarCameraType.FreeTurn;
	public float		distanceTarget = 10.0f;
	public float		heightTarget = 5.0f;
	public float		targetHeightRatio = 0.5f;
	
	private CarChassis m_carChassis;
	private CarCameraType oldCameraType = CarCameraType.FreeTurn;

	void Start () 
	{
		// The chassis may be absent; every use checks it for null.
		m_carChassis = gameObject.GetComponentInChildren<CarChassis> ();
		// The orbit camera gets its look target here, but gets its joystick only when that view is
		// chosen.
		cameraLockSelfAround.gameObject.GetComponent<CarCameraAround> ().target = cameraLookPosition;
		cameraLockSelfAround.gameObject.SetActive(false);
		setCameraType ();
		
		SmallGameControl.RegisterOnSmallGameStartListener(new SmallGameControl.SmallGameInfoDelegate (OnSmallGameStart));
	}
	
	void OnDestroy()
	{
		SmallGameControl.UnRegisterOnSmallGameStartListener(new SmallGameControl.SmallGameInfoDelegate (OnSmallGameStart));
	}
	
	void	OnEnable()
	{
		carCameraType = CarCameraType.FreeTurn;
		setCameraType ();
	}

	/// <summary>
	/// Acts only while this object is active: SafeDriving levels start in the interior view and all
	/// others in FreeTurn.
	/// </summary>
	void	OnSmallGameStart(SmallGameInfoStruct smallGameInfoStruct)
	{
		if(gameObject.activeSelf)
		{
			if(GlobalData.GetGameLevelType () == GameLevelType.SafeDriving)
			{
				carCameraType = CarCameraType.LockInside;
			}
			else
			{
				carCameraType = CarCameraType.FreeTurn;
			}
			setCameraType ();
		}
	}
	
	/// <summary>
	/// Cycles FreeTurn → LockBack → LockInside → LockSideView → FreeTurn. In LockSelfAround the
	/// view stays put, so only CloseLockSelf leaves it.
	/// </summary>
	public void switchCameraType()
	{
		switch(carCameraType){
		case CarCameraType.FreeTurn:
			carCameraType = CarCameraType.LockBack;
			break;
		case CarCameraType.LockBack:
			carCameraType = CarCameraType.LockInside;
			break;
		case CarCameraType.LockInside:
			carCameraType = CarCameraType.LockSideView;
			break;
		case CarCameraType.LockSideView:
			carCameraType = CarCameraType.FreeTurn;
			break;
		case CarCameraType.LockSelfAround:
			break;
		}
		setCameraType();
	}

	public void	OpenLockSelf()
	{
		// Remembers the view that CloseLockSelf returns to.
		oldCameraType = carCameraType;
		carCameraType = CarCameraType.LockSelfAround;
		setCameraType();
	}

	public void	CloseLockSelf()
	{
		carCameraType = oldCameraType;
		setCameraType();
	}

	public void	setCameraType(){
		cameraLockInside.gameObject.SetActive(false);
		if(null != m_carChassis)
		{
			m_carChassis.hideInteriorCar();
			m_carChassis.showExteriorCar();
		}

		cameraLockSelfAround.gameObject.SetActive(false);
		
		switch(carCameraType){
		case CarCameraType.FreeTurn:
			break;
		case CarCameraType.LockBack:
			break;
		case CarCameraType.LockInside:
			cameraLockInside.gameObject.SetActive(true);
			if(null != m_carChassis)
			{
				m_carChassis.showInteriorCar();
				m_carChassis.hideExteriorCar();
			}
			break;
		case CarCameraType.LockSideView:
			break;
		case CarCameraType.LockSelfAround:
			cameraLockSelfAround.gameObject.GetComponent<CarCameraAround> ().joyStick = 
				Singleton<UIPlay>.Instance.vision_JoyStick;
			cameraLockSelfAround.gameObject.SetActive(true);
			break;
		}
		if(Singleton<CamCarControl>.Instance)
		{
			Singleton<CamCarControl>.Instance.SetCameraType();
		}
	}

	public void	OnPauseGame()
	{
		if(!gameObject.activeSelf)
			return;

		// Pausing only hides the interior camera; OnResumeGame rebuilds the full state from
		// carCameraType.
		if(cameraLockInside.gameObject.activeSelf)
		{
			cameraLockInside.gameObject.SetActive(false);
		}
	}

	public void	OnResumeGame()
	{
		if(!gameObject.activeSelf)
			return;
		
		setCameraType();
	}
}
