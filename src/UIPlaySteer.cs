/*
 * Turns the player's chosen steering mode into input for the car. OnChangeCarSteerInputType reads
 * the mode from PlayerPossessData, shows the matching controls and enables Update only for the
 * wheel and tilt modes. It runs on the registered change event, from InitInfo and on camera
 * switch, because the inside-camera wheel is a separate control. Button mode steers only through
 * press callbacks, while Update feeds the wheel position or the smoothed device tilt each frame.
 */
using UnityEngine;

public class UIPlaySteer : MonoBehaviour {


	//方向盘UISteerWheel
	public GameObject obj_UISteerWheel;
	public GameObject obj_UISteerWheelInside;

	//方向控制UISteerButton
	public GameObject obj_UISteerButton;
	[Header("SteerButton")]
	public UIButton btnRight;
	public UIButton btnLeft;

	/// <summary>
	/// Set while one steer button is held. A second button pressed meanwhile is ignored, and
	/// releasing either button returns the car to forward.
	/// </summary>
	private bool lockDirection = false;
	
	//方向控制UISteerWheel
	[Header("SteerWheel")]
	public UISteerWheel uiSteerWheel;
	public UISteerWheel uiSteerWheelInside;
	private float smoothInput = 0;

	[HideInInspector]
	public CarExtremeInputUI m_carExtremeInputUI;
	[HideInInspector]
	public CarCamera m_carCamera;

	private CarSteerInputType currentCarSteerInputType = CarSteerInputType.UISteerButton;


	private void Awake () {
		UIEventListener.Get(btnRight.gameObject).onPress += OnPressDirectionRight;
		UIEventListener.Get(btnLeft.gameObject).onPress += OnPressDirectionLeft;

		PlayerPossessData.RegisterOnChangeCarSteerInputTypeListener(OnChangeCarSteerInputType);
	}
	public void InitInfo (CarControl carControl) {
		if(null == carControl){
			return ; 
		}

		// Update returns early until these components are fetched here.
		m_carExtremeInputUI = carControl.gameObject.GetComponent<CarExtremeInputUI>();
		m_carCamera = carControl.gameObject.GetComponent<CarCamera>();

		//车手控制方向的方式
		OnChangeCarSteerInputType();

		lockDirection = false;
		m_carExtremeInputUI.MoveToForward ();
	}
	private void OnDestroy(){
		PlayerPossessData.UnRegisterOnChangeCarSteerInputTypeListener(OnChangeCarSteerInputType);
	}
	
	//更改车辆方向
	private void OnPressDirectionLeft(GameObject button,bool onPress) {
		if (onPress) {
			if (!lockDirection) {
				lockDirection = true;
				m_carExtremeInputUI.MoveToLeft ();
			}
		} else {
			if (lockDirection) {
				lockDirection = false;
				m_carExtremeInputUI.MoveToForward ();
			}
		}
	}
	private void OnPressDirectionRight(GameObject button,bool onPress) {
		if (onPress) {
			if (!lockDirection) {
				lockDirection = true;
				m_carExtremeInputUI.MoveToRight ();
			}
		} else {
			if (lockDirection) {
				lockDirection = false;
				m_carExtremeInputUI.MoveToForward ();
			}
		}
	}		
	private void Update(){
		if(null == m_carExtremeInputUI){
			return ;
		}
		switch(currentCarSteerInputType){
		case CarSteerInputType.UISteerWheel:
			if(null != m_carCamera && m_carCamera.carCameraType == CarCameraType.LockInside){
				// The wheel read here matches the one OnChangeCarSteerInputType made visible, and
				// its value is negated before steering.
				m_carExtremeInputUI.MoveToSteerWheel (-uiSteerWheelInside.steerWheelX);
			}else{
				m_carExtremeInputUI.MoveToSteerWheel (-uiSteerWheel.steerWheelX);
			}
			break;
		case CarSteerInputType.Acceleration:
			// Tilt below 0.05 counts as centred. In both cases the value eases toward its target
			// by ten times the frame time, about a sixth of the gap per frame at 60 fps.
			if (Mathf.Abs (Input.acceleration.x) < 0.05f) {
				smoothInput = Mathf.Lerp (smoothInput, 0, Time.deltaTime * 10);
			} else {
				smoothInput = Mathf.Lerp (smoothInput, Input.acceleration.x, Time.deltaTime * 10);
			}
			m_carExtremeInputUI.MoveToSteerWheel (smoothInput);
			break;
		}
	}

	//根据分辨率得到方向盘的缩放比例，以及最终的位置
	private void _SetScreenAdapterSteerWheelInside(){
		float runTimeScreenRate = (float)Screen.width / (float)Screen.height;
		float screenRate = 800.0f / 480.0f;
		
		// Narrows the inside wheel by the 800:480 ratio over the screen ratio, for example 1.667 /
		// 1.778 = 0.9375 on a 1920x1080 screen.
		obj_UISteerWheelInside.transform.localScale = new Vector3 (screenRate / runTimeScreenRate, 1f, 1f);
		
		//根据分辨率改变方向盘UI的位置图片边缘的比率
		Vector3 targetLocalPosition = uiSteerWheelInside.transform.localPosition;
		// The wheel shifts in proportion to that narrowing, so 480 * (1 - 0.9375) = 30 units on
		// that screen.
		targetLocalPosition.x += 480 * (1f - screenRate / runTimeScreenRate);
		uiSteerWheelInside.transform.localPosition = targetLocalPosition;
	}



	//更改车手控制方向的方式
	private void OnChangeCarSteerInputType(){
		currentCarSteerInputType = PlayerPossessData.GetCarSteerInputType();
		switch(currentCarSteerInputType){
		case CarSteerInputType.UISteerButton:
			NGUITools.SetActive(obj_UISteerButton,true);
			NGUITools.SetActive(obj_UISteerWheel,false);
			NGUITools.SetActive(obj_UISteerWheelInside,false);
			// Button mode needs no per-frame polling, so Update is switched off.
			enabled = false;
			break;
		case CarSteerInputType.UISteerWheel:
			if(null != m_carCamera && m_carCamera.carCameraType == CarCameraType.LockInside){
				NGUITools.SetActive(obj_UISteerButton,false);
				NGUITools.SetActive(obj_UISteerWheel,false);
				NGUITools.SetActive(obj_UISteerWheelInside,true);
			}else{
				NGUITools.SetActive(obj_UISteerButton,false);
				NGUITools.SetActive(obj_UISteerWheel,true);
				NGUITools.SetActive(obj_UISteerWheelInside,false);
			}
			enabled = true;
			break;
		case CarSteerInputType.Acceleration:
			NGUITools.SetActive(obj_UISteerButton,false);
			NGUITools.SetActive(obj_UISteerWheel,false);
			NGUITools.SetActive(obj_UISteerWheelInside,false);
			enabled = true;
			break;
		}
	}
	public void OnChangeCarSwitchCameraListener(){
		OnChangeCarSteerInputType();
	}
}
