/*
 * Showroom camera for menus. Each Enter method switches the mode, then either hands the camera to
 * CamLookAtCar for finger-driven orbiting or starts a timed fly to a preset position for the
 * player's car. The camera looks at the displayed car, with an optional sideways offset. While
 * flying, Update blends position and rotation; after arrival the camera drifts around the preset
 * point, and in Main mode it hands over to the orbit camera. The preset tables are indexed by
 * GetPlayerCarID() - 1, so car ids 1 to 8 are expected.
 */
using UnityEngine;

public class CamUICar : MonoBehaviour
{
	public enum UICarType
	{
		Main = 1,
		CarShow = 2,
		LookCar = 3,
		ChangeMap = 4,
		NULL = 5,
	}
	
	Transform target;
	public float speed = 10f;
	public float durationTime = 2f;
	
	/// <summary>
	/// Orbit distance per car, used when Main hands over to CamLookAtCar.
	/// </summary>
	static float[] carMainDistanceTargets = new float[]{4.5f, 5f, 5f, 5f, 5.5f, 4.5f, 4.5f, 4f};
	static Vector3[] carMainPositions = new Vector3[]{
		new Vector3(-3.5f, 1.56f, 2.1f),
		new Vector3(-3.98f, 1.77f, 2.2f),
		new Vector3(-3.98f, 1.77f, 2.2f),
		new Vector3(-3.98f, 1.77f, 2.2f),
		new Vector3(-4.435f, 2f, 2.72f),
		new Vector3(-3.5f, 1.56f, 2.1f),
		new Vector3(-3.5f, 1.56f, 2.1f),
		new Vector3(-3.2f, 1.39f, 2f)
	};
	
	static Vector3[] carShowPositions = new Vector3[]{
		new Vector3(2f, 1.2f, 4f),
		new Vector3(2f, 1.4f, 4f),
		new Vector3(2f, 1.4f, 4f),
		new Vector3(2.2f, 1.4f, 4.2f),
		new Vector3(2.4f, 1.6f, 4.8f),
		new Vector3(2f, 1.2f, 4f),
		new Vector3(2f, 1.2f, 4f),
		new Vector3(1.8f, 1.1f, 3.8f)
	};
	/// <summary>
	/// How far the look point is shifted along world -x in the car-show view, per car.
	/// </summary>
	static float[] offsetPositionDistances = new float[]{1.8f, 2.4f, 2f, 2.5f, 2.5f, 1.6f, 2f, 1.5f};
	
	Quaternion currentRotation;
	Vector3 currentPosition;
	float time;
	float timeFloat;
	
	UICarType currentUICarType = UICarType.NULL;
	Vector3 offsetPosition = Vector3.zero;
	
	CamLookAtCar m_camLookAtCar;
	
	void Awake()
	{
		m_camLookAtCar = gameObject.GetComponent<CamLookAtCar>();
	}
	void Update()
	{
		// With no target yet, this frame only fetches the displayed car and snapshots the start
		// pose, so the move begins next frame.
		if(null == target)
		{
			target = Singleton<ShowCarControl>.Instance.currentCom;
			currentPosition = transform.position;
			currentRotation = transform.rotation;
			time = 0;
			if(currentUICarType == UICarType.CarShow)
			{
				targetPosition = carShowPositions[GameData.GetPlayerCarID() - 1];
				offsetPosition = -Vector3.right * offsetPositionDistances[GameData.GetPlayerCarID() - 1];
			}
			return;
		}
		time += Time.deltaTime * (1.0f / durationTime);
		
		if(time <= 1.0f)
		{
			// Vector3.Slerp treats the points as vectors from the world origin, so the path bends
			// around that origin rather than running straight. timeFloat is held at 3 so that a
			// drift point is picked on the first frame after arrival.
			transform.position = Vector3.Slerp(currentPosition,targetPosition, time);
			timeFloat = 3;
		}
		else
		{
			
			timeFloat += Time.deltaTime;
			if(timeFloat >= 2)
			{
				timeFloat = 0;
				// Every 2 seconds after arrival, a new point within 0.5 of the preset is chosen,
				// and the camera eases toward it slowly.
				currentPosition = targetPosition + 0.5f * Random.insideUnitSphere;;
				
			}
			transform.position = Vector3.Slerp(transform.position,currentPosition, 0.5f * Time.deltaTime);
		}
		
		
		if(time < 1.0f)
		{
			// During the move, the facing blends from the start rotation to the look direction;
			// afterwards LookAt holds it.
			transform.rotation = Quaternion.Slerp(currentRotation,Quaternion.LookRotation(target.position + offsetPosition - transform.position),time);
		}
		else
		{
			transform.LookAt(target.position + offsetPosition);
		}
		
		if(currentUICarType == UICarType.Main)
		{
			if(time > 1.0f)
			{
				// Main's fly-in only positions the camera; on arrival, control passes to the orbit
				// camera.
				_EnterMain();
			}
		}
	}
	
	Vector3 targetPosition;
	
	public void EnterCarShowUI()
	{
		// Every Enter method returns early when already in its mode, so repeated calls don't
		// restart the move.
		if(currentUICarType == UICarType.CarShow)
		{
			return;
		}
		
		currentUICarType = UICarType.CarShow;
		
		enabled = true;
		m_camLookAtCar.enabled = false;
		
		target = Singleton<ShowCarControl>.Instance.currentCom;
		time = 0;
		// Shifts the look point along world -x so the car sits off center.
		offsetPosition = -Vector3.right * offsetPositionDistances[GameData.GetPlayerCarID() - 1];
		currentPosition = transform.position;
		currentRotation = transform.rotation;
		targetPosition = carShowPositions[GameData.GetPlayerCarID() - 1];
		
		
		// Duration is distance over speed, clamped to 0.5 to 1.5 seconds. Example: 8 units at
		// speed 10 gives 0.8 seconds, and 2 units gives 0.5.
		durationTime = Vector3.Distance(targetPosition, currentPosition) / speed;
		durationTime = Mathf.Clamp(durationTime,0.5f,1.5f);
		// Both gesture inputs are hidden, so touches don't orbit the car during the show view.
		NGUITools.SetActive(Singleton<UICarCamera>.Instance.mainGesture.gameObject, false);
		NGUITools.SetActive(Singleton<UICarCamera>.Instance.lookCarGesture.gameObject, false);
	}
	
	/// <summary>
	/// 进入主菜单
	/// </summary>
	public void EnterMain()
	{
		if(currentUICarType == UICarType.Main)
		{
			return;
		}
		currentUICarType = UICarType.Main;
		
		enabled = true;
		m_camLookAtCar.enabled = false;
		
		time = 0;
		offsetPosition = Vector3.zero;
		currentPosition = transform.position;
		currentRotation = transform.rotation;
		targetPosition = carMainPositions[GameData.GetPlayerCarID() - 1];
		
		
		durationTime = Vector3.Distance(targetPosition, currentPosition) / speed;
		durationTime = Mathf.Clamp(durationTime,0.5f,1.5f);
		
		target = Singleton<ShowCarControl>.Instance.currentCom;
	}
	
	void _EnterMain()
	{
		enabled = false;
		m_camLookAtCar.enabled = true;
		NGUITools.SetActive(Singleton<UICarCamera>.Instance.mainGesture.gameObject, true);
		NGUITools.SetActive(Singleton<UICarCamera>.Instance.lookCarGesture.gameObject, false);
		// The orbit starts at pitch 9 and yaw 124.5 at the per-car distance, driven by the
		// main-menu gesture.
		m_camLookAtCar.SetCameraInfo(Singleton<ShowCarControl>.Instance.currentCom, Singleton<UICarCamera>.Instance.mainGesture, carMainDistanceTargets[GameData.GetPlayerCarID() - 1], 9f, 124.5f);
	}
	
	/// <summary>
	/// 进入选车界面
	/// </summary>
	public void EnterLookCar()
	{
		if(currentUICarType == UICarType.LookCar)
		{
			return;
		}
		currentUICarType = UICarType.LookCar;
		
		// Car selection skips the fly-in and starts orbiting at once, at 6 units and pitch 12,
		// with the look-car gesture.
		enabled = false;
		m_camLookAtCar.enabled = true;
		NGUITools.SetActive(Singleton<UICarCamera>.Instance.mainGesture.gameObject, false);
		NGUITools.SetActive(Singleton<UICarCamera>.Instance.lookCarGesture.gameObject, true);
		m_camLookAtCar.SetCameraInfo(Singleton<ShowCarControl>.Instance.currentCom, Singleton<UICarCamera>.Instance.lookCarGesture, 6f, 12f, 0);
	}
	
	/// <summary>
	/// 进入切换地图界面
	/// </summary>
	public void EnterChangeMap()
	{
		if(currentUICarType == UICarType.ChangeMap)
		{
			return;
		}
		currentUICarType = UICarType.ChangeMap;
		
		// Restarts the move from the current pose toward the last targetPosition, with no look
		// offset. enabled is not changed, so the camera only moves if this component is already
		// running.
		time = 0;
		offsetPosition = Vector3.zero;
		currentPosition = transform.position;
		currentRotation = transform.rotation;
	}
	
}
