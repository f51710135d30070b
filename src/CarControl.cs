/*
 * Drives a four-wheel Rigidbody car from input fields that other components write: steer, motor,
 * brake, gear and handbrake. Each Update turns the steering input into separate left and right
 * front-wheel angles and switches the tail lights. Each FixedUpdate scales motor and brake input
 * by their maxima and splits them between front and back by balance. It then lets the traction,
 * steering, ESP and brake helpers change the per-wheel values or push the body, hands each
 * CarWheel a speed-limited motor value and a brake value, and applies air and friction drag. Start
 * copies the friction curves and factors into the wheels once, and the pause and resume handlers
 * store and restore velocity and pose.
 */
using System;
using UnityEngine;

/**
 * 汽车 控制类。
 */
public class CarControl : MonoBehaviour {
	
#region member variable and property
	
	public CarWheel carWheelFL;//Wheel (FrontLeft)
	public CarWheel carWheelFR;//Wheel (FrontRight)
	public CarWheel carWheelBL;//Wheel (BackLeft)
	public CarWheel carWheelBR;//Wheel (BackRight)
	
	/// <summary>
	/// Filled in Awake in the order FL, FR, BL, BR; the helpers that count grounded wheels or check
	/// ground hits loop over it.
	/// </summary>
	private CarWheel[] allWheelColliders = new CarWheel[4];
	

	[Range(25, 45)]
	public float MaxSteerAngle = 45f;//车轮最大的偏角 = min( inputSteerAngle, m_maxSteerAngle );
	/// <summary>
	/// Scales inputMotorTorque into the motor value. setWheelTorque also uses it as a forward-speed
	/// bound and as the divisor of the high-speed branch.
	/// </summary>
	[Range(8, 30)]
	public float MaxMotorTorque = 15f;// 方向盘打满时车子所处的临界速度
	/// <summary>
	/// Scales inputBrakeTorque, and ESPCheck uses it as the base of its single-wheel brake values.
	/// </summary>
	[Range(2, 30)]
	public float MaxBrakeTorque = 7f;
	
	public float inputSteerAngle;//当前 碰碰车 车轮偏向的弧度。 值(-1, 1)
	public float inputMotorTorque;//当前方向键的判定值 完全加速 或完全减速都是 1.0f 或 -1.0f
	public float inputBrakeTorque;//当前方向键的判定值
	/// <summary>
	/// FixedUpdate reads it as a sign: 0 cancels the motor, any negative value reverses it, and -1
	/// selects MaxSpeedReversing as the speed limit in setWheelTorque.
	/// </summary>
	public int inputGear;//当前档位 空挡 0 倒车 -1
	
	[HideInInspector]
	public float inputHandBrakeTorque;//当前 空格键 的按下程度
	
	/// <summary>
	/// Added, times brakeForceFactor, to a wheel's brake value in any step where that wheel's motor
	/// value comes out zero.
	/// </summary>
	private float rollingFrictionSlip = 0.05f;// 轮子没有接到加速指令驶减速滑行时增大的摩擦系数
	/// <summary>
	/// Starts at 30 and is overwritten with MaxSteerAngle in every FixedUpdate.
	/// CalculationSteerAngle in Update therefore clamps to 30 until the first physics step.
	/// </summary>
	private float m_maxSteerAngle = 30f; // 车轮允许的最大的偏角 = min( inputSteerAngle, m_maxSteerAngle );
	
	// sideways friction - (forwards friction calculated at runtime. 侧方摩擦力
	public CarFrictionCurve forwardWheelFriction = new CarFrictionCurve();
	public CarFrictionCurve sideswayWheelFriction = new CarFrictionCurve();
	/// <summary>
	/// Along with the friction curves and the factors below, it is copied into each wheel only in
	/// Start, so later changes here do not reach the wheels.
	/// </summary>
	public float MaxStaticFriction = 2000f;// 最大静态摩擦力速度 小车的静态摩擦力和动态摩擦力在 speed > MaxStaticFriction 时分离

	[Range(5, 30)]
	public float motorPerformancePeak = 5f; //设置sideShear 的值。（当轮子接近这个值时， 侧滑将明显）
	public float motorForceFactor = 1.0f; 			// 加速时 增大的后轮纵向摩擦因子的倍
	public float brakeForceFactor = 1.0f; 			// 刹车时 增大的后轮纵向摩擦因子的倍
	public float sidewaysDriftFriction = 1.0f; 		// 漂移时 增大的后轮横向摩擦因子的倍
	
	// sideways friction 转弯时改变此参数 可以关闭过弯抱死
	public float frontSidewaysGrip = 1.0f;
	public float backSidewaysGrip = 1.0f;
	
	// motor and brake. (front to back motor/brake torque ratio)
	public float motorBalance = 0.5f; // 加速分配
	/// <summary>
	/// With motorBalance, 0.5 or more gives the back axle the full value and scales the front;
	/// below 0.5 the reverse happens (see setWheelBalance).
	/// </summary>
	public float brakeBalance = 0.5f; // 刹车分配
	
	[HideInInspector]
	public float antiRollFactorSlip = 0.8f;
	
	/// <summary>
	/// Combined with frictionDrag at the end of FixedUpdate into a quadratic and a linear force
	/// that oppose the body's velocity.
	/// </summary>
	public float airDrag = 6.6000004f;
	public float frictionDrag = 30f;
	
	public bool isMaxSpeedLimit = true;
	public float MaxSpeed = 60.0f;
	public float MaxSpeedReversing = 15f;
	
	/// <summary>
	/// Each flag gates one limiter: autoSteerMax runs ESPCheck, autoMotorMax caps the low-speed
	/// motor value at the wheel's peak slip, and autoBrakeMax enables the ABS release in
	/// setWheelTorque.
	/// </summary>
	public bool autoSteerMax = true;
	public bool autoMotorMax = true;
	public bool autoBrakeMax = true;

	public bool steeringHelper = true;
	public float steerHelperLinearVelStrength = 0.1f;
	public float steerHelperAngularVelStrength = 0.1f;
	
	/// <summary>
	/// Both this flag and tractionHelperAction must be true for TractionHelper to push. The first
	/// decides whether the helper runs at all; the second is switched by the chassis trigger.
	/// </summary>
	public bool tractionHelper = true;
	public float tractionHelperThreshold = 5.0f;
	public float tractionHelperStrength = 10.0f;
	
	[HideInInspector]
	public bool ESPActive; // 转弯纠偏状态标识 仅表示，无实际作用
	public float ESPThreshold = 10.0f;
	public float ESPStrength = 100.0f;
	
	[HideInInspector]
	public bool ABSActive; // ABS 单轮刹车状态标识 仅表示，无实际作用
	public float ABSThreshold = 0.25f;
	
	[HideInInspector]
	public bool TCSActive; // TCS 驱动轮防侧滑状态标识
	public float TCSThreshold = 0.25f;
	public float TCSStrength = 1.0f;
	
	public bool brakeHelperAction = true;
	public float brakeHelperThreshold = 0.5f;
	public float brakeHelperStrength = 10.0f;

	[HideInInspector]
	public float m_steerL; // 左前轮车轮(半个车头)偏向的角度
	[HideInInspector]
	public float m_steerR; // 右前轮车轮(半个车头)偏向的角度

	/// <summary>
	/// Recomputed from the inputs at the start of each FixedUpdate. The helpers may overwrite the
	/// per-wheel values before setWheelTorque reads them.
	/// </summary>
	private float m_motorTorqueSlip; // 前后车轮都受到马达动力车轮转速
	private float m_frontMotorTorqueSlip; // 前车轮受到马达动力车轮转速
	private float m_backMotorTorqueSlip; // 后车轮受到马达动力车轮转速
	private float m_frontLeftMotorTorqueSlip; // 左前车轮受到马达动力车轮转速
	private float m_frontRightMotorTorqueSlip; // 右前车轮受到马达动力车轮转速
	private float m_backLeftMotorTorqueSlip; // 左后车轮受到马达动力车轮转速
	private float m_backRightMotorTorqueSlip; // 右后车轮受到马达动力车轮转速

	private float m_brakeTorqueSlip;
	private float m_frontBrakeTorqueSlip;
	private float m_backBrakeTorqueSlip;
	private float m_frontLeftBrakeTorqueSlip;
	private float m_frontRightBrakeTorqueSlip;
	private float m_backLeftBrakeTorqueSlip;
	private float m_backRightBrakeTorqueSlip;

	/// <summary>
	/// Written in OnPauseGame and written back to the transform in OnResumeGame, so the car resumes
	/// exactly where it was paused.
	/// </summary>
	[HideInInspector]
	public Vector3 originPosition;// 暂停时小车在世界空间的三维位置坐标
	[HideInInspector]
	public Vector3 originEulerAngles;// 暂停时车子自身的三维朝向
	
	public Transform m_centerOfMass; // 小车三维重心坐标 比较接近地面 所以车体相对稳定
	
	public CarAntiRollBar frontAntiRollBar; // 小车前轮的防侧翻杆
	public CarAntiRollBar backAntiRollBar; // 小车后轮的防侧翻杆
	
	private bool overSteering;
	private bool underSteering;
	
	/// <summary>
	/// Created as child objects on the first SteerHelper call. They serve only as rotation holders
	/// for comparing heading with velocity.
	/// </summary>
	private Transform steeringDirection; // 方向盘的朝向
	private Transform velocityDirection; // 加速时车子的朝向
	
	/// <summary>
	/// Yaw in degrees from the previous SteerHelper step that reached the end of the method. It is
	/// not updated when the helper returns early because a wheel is off the ground.
	/// </summary>
	private float oldRotation; // 记录车子上一次的朝向
	
	public bool tractionHelperAction;// 开启驱动辅助

	[HideInInspector]
	public CarLights m_carLights;
	[HideInInspector]
	public CarCamera m_carCamera;

	#endregion

	#region Custom player command
	/// <summary>
	/// Set in OnPauseGame just before the body is zeroed, and put back in OnResumeGame.
	/// </summary>
	private Vector3 recordPauseVelocity = Vector3.zero; // 暂停时车子的线速度
	private Vector3 recordPauseAngularVelocity = Vector3.zero; // 暂停时车子的角速度
	#endregion

	#region Default Unity Function
	/// <summary>
	/// Awake runs before OnEnable, so the wheel array and the light and camera references exist
	/// before anything else uses them. The three listeners registered here are removed in
	/// OnDestroy.
	/// </summary>
	void Awake () {
		
		allWheelColliders[0] = carWheelFL;
		allWheelColliders[1] = carWheelFR;
		allWheelColliders[2] = carWheelBL;
		allWheelColliders[3] = carWheelBR;

		m_carLights = transform.GetComponentInChildren<CarLights>();
		m_carCamera = gameObject.GetComponent<CarCamera>();

		GameControl.RegisterOnPauseListener(OnPauseGame);
		GameControl.RegisterOnResumeListener(OnResumeGame);

		SmallGameControl.RegisterOnSmallGameStartListener(OnOpenEngine);
	}


	/// <summary>
	/// Enabling the component also re-enables all four wheels. The centre of mass comes from the
	/// marker's localPosition, which matches the body's local space when the marker is a direct
	/// child.
	/// </summary>
	void OnEnable () {
		setWheelEnable(carWheelFL, true);
		setWheelEnable(carWheelFR, true);
		setWheelEnable(carWheelBL, true);
		setWheelEnable(carWheelBR, true);
		if(null != m_centerOfMass){
			GetComponent<Rigidbody>().centerOfMass = new Vector3(m_centerOfMass.localPosition.x, m_centerOfMass.localPosition.y, m_centerOfMass.localPosition.z);
		}

	}
	/// <summary>
	/// Disabling the component, which OnPauseGame does, also disables the wheels.
	/// </summary>
	void OnDisable () {
		setWheelEnable(carWheelFL, false);
		setWheelEnable(carWheelFR, false);
		setWheelEnable(carWheelBL, false);
		setWheelEnable(carWheelBR, false);
	}
	void OnDestroy() {
		GameControl.UnRegisterOnPauseListener(OnPauseGame);
		GameControl.UnRegisterOnResumeListener(OnResumeGame);
		
		SmallGameControl.UnRegisterOnSmallGameStartListener(OnOpenEngine);
	}
	/// <summary>
	/// Pushes the shared friction setup into each wheel, then the front or back sideways grip to
	/// the matching axle.
	/// </summary>
	void Start () {

		setWheelParameter(carWheelFL);
		setWheelParameter(carWheelFR);
		setWheelParameter(carWheelBL);
		setWheelParameter(carWheelBR);
		
		setWheelSidewaysForceFactor(carWheelFL, frontSidewaysGrip);
		setWheelSidewaysForceFactor(carWheelFR, frontSidewaysGrip);
		setWheelSidewaysForceFactor(carWheelBL, backSidewaysGrip);
		setWheelSidewaysForceFactor(carWheelBR, backSidewaysGrip);

		// Limits body spin to 10 rad/s.
		rigidbody.maxAngularVelocity = 10;
		rigidbody.useConeFriction = false;

	}
	/// <summary>
	/// Steering angles are only computed here; FixedUpdate writes them to the colliders. The
	/// anti-roll factor is pushed every frame, so Inspector changes to it take effect at once.
	/// </summary>
	void Update(){

		CalculationSteerAngle();
		
		SetCarTailLight();
		
		if(null != frontAntiRollBar)
			frontAntiRollBar.AntiRollFactor = antiRollFactorSlip;
		if(null != backAntiRollBar)
			backAntiRollBar.AntiRollFactor = antiRollFactorSlip;

	}
	void FixedUpdate () {
		
		m_motorTorqueSlip = inputMotorTorque * MaxMotorTorque;
		m_brakeTorqueSlip = inputBrakeTorque * MaxBrakeTorque;

		// For example, inputMotorTorque 1 with MaxMotorTorque 15 gives 15; gear -1 turns this into
		// -15 and gear 0 into 0.
		if(0 == inputGear) m_motorTorqueSlip = 0f;
		else if(inputGear < 0) m_motorTorqueSlip = -m_motorTorqueSlip;
		
		setWheelBalance( motorBalance, m_motorTorqueSlip, out m_frontMotorTorqueSlip, out m_backMotorTorqueSlip );
		setWheelBalance( brakeBalance, m_brakeTorqueSlip, out m_frontBrakeTorqueSlip, out m_backBrakeTorqueSlip );
		
		// Left and right get the same value; only ESPCheck later splits a side.
		m_frontLeftMotorTorqueSlip  = m_frontMotorTorqueSlip;
		m_frontRightMotorTorqueSlip = m_frontMotorTorqueSlip;
		
		m_frontLeftBrakeTorqueSlip  = m_frontBrakeTorqueSlip;
		m_frontRightBrakeTorqueSlip = m_frontBrakeTorqueSlip;
		
		m_backLeftMotorTorqueSlip   = m_backMotorTorqueSlip;
		m_backRightMotorTorqueSlip  = m_backMotorTorqueSlip;
		
		m_backLeftBrakeTorqueSlip   = m_backBrakeTorqueSlip;
		m_backRightBrakeTorqueSlip  = m_backBrakeTorqueSlip;

		// The helpers must run after the per-wheel values are set and before setWheelTorque.
		// ESPCheck's overrides are the final brake and motor values the wheels receive.
		if (tractionHelper){
			TractionHelper();
		}
		if (steeringHelper){
			SteerHelper();
		}
		if (autoSteerMax){
			ESPCheck();
		}
		if (brakeHelperAction){
			BrakeHelper();
		}


		// Handbrake input is passed only to the back wheels.
		setWheelTorque(carWheelFL, m_frontLeftMotorTorqueSlip, m_frontLeftBrakeTorqueSlip, 0);
		setWheelTorque(carWheelFR, m_frontRightMotorTorqueSlip, m_frontRightBrakeTorqueSlip, 0);
		setWheelTorque(carWheelBL, m_backLeftMotorTorqueSlip, m_backLeftBrakeTorqueSlip, inputHandBrakeTorque);
		setWheelTorque(carWheelBR, m_backRightMotorTorqueSlip, m_backRightBrakeTorqueSlip, inputHandBrakeTorque);

		m_maxSteerAngle = MaxSteerAngle;
		carWheelFL.getWheelCollider().steerAngle = m_steerL;
		carWheelFR.getWheelCollider().steerAngle = m_steerR;
		
		// With airDrag 6.6 and frictionDrag 30: aDrag = 0.5*6.6*1.29 ≈ 4.257 and fDrag ≈ 127.7. At
		// 10 m/s this is 4.257*10*10 ≈ 426 N of quadratic drag plus 1277 N of linear friction,
		// both against the velocity.
		float aDrag = 0.5f * airDrag * 1.29f;
		float fDrag = frictionDrag * aDrag;
		Vector3 _drag = -aDrag * rigidbody.velocity * rigidbody.velocity.magnitude;
		Vector3 _friction = -fDrag * rigidbody.velocity;
		rigidbody.AddForce(_drag + _friction);

	}

	#endregion
	
	/**
	 * 设置小车某个轮子是否启用
	 */
	private void setWheelEnable(CarWheel carWheel, bool isEnable = false){
		// Null wheels are skipped here, but most other methods use the four wheels without a
		// check.
		if (null != carWheel){
			carWheel.enabled = isEnable;
		}
	}
	
	/**
	 * 为小车轮子配置 摩擦曲线 动力 刹车 漂移因子
	 */
	private void setWheelParameter(CarWheel carWheel){
	
		carWheel.forwardFrictionCurve = forwardWheelFriction;
		carWheel.sidewaysFrictionCurve = sideswayWheelFriction;
		carWheel.motorForceFactor = motorForceFactor;
		carWheel.brakeForceFactor = brakeForceFactor;
		carWheel.sidewaysDriftFriction = sidewaysDriftFriction;
		carWheel.performancePeak = motorPerformancePeak;
		carWheel.MaxStaticFriction = MaxStaticFriction;
		
		// Called after all the fields are copied, because it works from the wheel's curves and
		// performancePeak.
		carWheel.CalculationFrictionPeak();
	}
	
	
	private void setWheelSidewaysForceFactor(CarWheel carWheel, float sidewaysForceFactor){
		carWheel.sidewaysForceFactor = sidewaysForceFactor;
	}
	
	/**
	 * 设置小车 前后轮动力 刹车与界面输入参数的映射关系
	 */
	private void setWheelBalance(float balance, float torqueSlip, out float frontTorque, out float backTorque ){
		// The favoured axle keeps the whole value rather than a share. For example, with torque
		// 15: balance 0.75 gives front 7.5 and back 15; 0.25 gives front 15 and back 7.5; 0.5
		// gives both 15.
		if(balance >= 0.5){
			frontTorque = torqueSlip * ( 1 - balance ) * 2f;
			backTorque = torqueSlip;
		}else{
			frontTorque = torqueSlip;
			backTorque = torqueSlip * balance * 2f;
		}
	}
	
	/**
	 * 为小车某个轮子 配置 动力 刹车
	 */
	private void setWheelTorque (CarWheel carWheel, float motorTorqueSlip, float brakeTorqueSlip, float inputHandBrakeTorque ){
		
		// Both slip limits come from the wheel's own friction peak calculation.
		float forwardPeakSlip = carWheel.getForwardPeakSlip();
	    float forwardMaxSlip = carWheel.getForwardMaxSlip();
	    float motorTorque = 0.0f;
	    float brakeTorque = 0.0f;
	
		// Magnitude only; the sign of motorTorqueSlip is reapplied after the speed shaping.
		float adjustedTorque = Mathf.Abs(motorTorqueSlip);

		motorTorque = motorTorqueSlip;

		WheelHit wheelHit;
		carWheel.getWheelCollider().GetGroundHit(out wheelHit);
		
		// Only a grounded wheel gets speed-dependent shaping. In the air, the raw value is passed
		// through unchanged.
		if (carWheel.getWheelCollider().GetGroundHit(out wheelHit)){
			
			Quaternion wheelQuaternion = Quaternion.AngleAxis(carWheel.getWheelCollider().steerAngle, carWheel.transform.up);
			Vector3 wheelHeading = wheelQuaternion * carWheel.transform.forward;
			Vector3 wheelContactVelocity = rigidbody.GetPointVelocity(wheelHit.point);
			if (wheelHit.collider.attachedRigidbody){
				wheelContactVelocity -= wheelHit.collider.attachedRigidbody.GetPointVelocity (wheelHit.point);
			}
			// Uses the steered heading and the contact-point velocity relative to any moving
			// ground body. Because this is an absolute value, driving backwards and forwards are
			// limited the same way.
			float forwardVel = Math.Abs( Vector3.Dot( wheelContactVelocity, wheelHeading ) ); // 车轮的朝向与车轮在三维空间的实时速度做点积 得到车轮前后方向的速率

			// Low-speed branch: the motor value is what the input exceeds the current speed by.
			// For example, input 15, speed 4 and peak 5 give 11; with autoMotorMax this is capped
			// to 5 and TCSActive is set.
			if( forwardVel + forwardPeakSlip <= MaxMotorTorque ){

				motorTorque = adjustedTorque - forwardVel;

				if (motorTorque < 0.0f) {
		
					motorTorque = 0.0f;

				}else if (autoMotorMax && motorTorque > forwardPeakSlip) {

					TCSActive = true;
					motorTorque = forwardPeakSlip;

				}else {
	
					TCSActive = false;

				}
			
			}else{
			
				float newSpeedScale;

				// High-speed branch: the scale falls linearly from peak slip to 0 as speed rises
				// from MaxMotorTorque minus peak to the speed limit. For example, MaxMotorTorque
				// 15, peak 5, MaxSpeed 60 and speed 30 give InverseLerp 0.4, scale 3, and motor
				// 3*15/15 = 3.
				if(-1 == inputGear){
					newSpeedScale = Mathf.Lerp(forwardPeakSlip, 0f, Mathf.InverseLerp(MaxMotorTorque - forwardPeakSlip, MaxSpeedReversing, forwardVel));
				}else{
					if(isMaxSpeedLimit)
						newSpeedScale = Mathf.Lerp(forwardPeakSlip, 0f, Mathf.InverseLerp(MaxMotorTorque - forwardPeakSlip, MaxSpeed, forwardVel));
					else
						newSpeedScale = forwardPeakSlip;
				}
								
				// Past the limit InverseLerp clamps to 1, so the motor value reaches 0 at MaxSpeed
				// (or MaxSpeedReversing in reverse).
				motorTorque = newSpeedScale * adjustedTorque / MaxMotorTorque; // 与maxSpeed挂钩

			}
			if (motorTorqueSlip < 0f) {
				motorTorque = -motorTorque;
			}
	
		}else{
			
			motorTorque = motorTorqueSlip;
		
		}

		brakeTorque = brakeTorqueSlip;

		// The handbrake is scaled by the wheel's maximum forward slip, and whichever of the two
		// brake values is larger wins.
		brakeTorque = Mathf.Max (brakeTorque, inputHandBrakeTorque * forwardMaxSlip);

		// ABS applies only while the handbrake is almost released. The brake is dropped to zero
		// for this step when the forward slip, weighted by the brake clamped to 1, passes the
		// threshold. For example, slip 0.5 and brake 2 give 0.5 > 0.25, so the brake is released.
		if (autoBrakeMax && inputHandBrakeTorque < 0.1) {
			if (Math.Abs( wheelHit.forwardSlip ) * Mathf.Clamp01 (brakeTorque) > ABSThreshold) {
				ABSActive = true;
				brakeTorque = 0.0f;
			} else {
				ABSActive = false;
			}
		}

		// Coasting: a zero motor value adds rolling resistance on top of any brake.
		if (PublicTools.IsFloatEqualZero(motorTorque)) {
			brakeTorque = brakeTorque + rollingFrictionSlip * brakeForceFactor; 
		}		

	    // Hands the results to the wheel; nothing here applies torque directly.
	    carWheel.inputMotorTorqueSlip = motorTorque;
	    carWheel.inputBrakeTorqueSlip = brakeTorque;
	}
	
	/**
	 * 驱动辅助: 低速且部分车轮着地时 按油门给车身施加扭矩。
	 */
	private void TractionHelper(){
		// Only two or three grounded wheels count as partly grounded; zero, one or four do not
		// trigger the push.
		bool partlyOnGround = false;
		int wheelOnGroundNum = 0;
		for(int i=0, l=allWheelColliders.Length; i<l; i++){
			if(allWheelColliders[i].m_onGround){
				wheelOnGroundNum++;
			}
		}
		if( 3 == wheelOnGroundNum || 2 == wheelOnGroundNum ){
			partlyOnGround = true;
		}
		
		if ( rigidbody.velocity.magnitude < tractionHelperThreshold && tractionHelperAction && partlyOnGround ){
			// An impulse every physics step while the conditions hold. For example, gear 1,
			// strength 10, input 1 and max 15 give 150 times the cross-product axis, and the sign
			// follows gear and input.
			rigidbody.AddRelativeTorque(inputGear * tractionHelperStrength * inputMotorTorque * MaxMotorTorque * Vector3.Cross(transform.up, Vector3.forward), ForceMode.Impulse);
		}
	}
	
	/**
	 * 转弯纠偏: 转弯时 防止小车打滑 甩尾 旋转作用(较好的配合 yaw damper)。
	 */
	private void SteerHelper(){
		
		// The marker objects are created once and reused on later calls.
		if ( null == steeringDirection || null == velocityDirection ){
			
			if ( null == steeringDirection ){
				GameObject sd = new GameObject("Steering Direction");//方向盘方向对应的虚拟模型
				sd.transform.SetParent(transform, false);
				steeringDirection = sd.transform;
				sd.transform.localPosition = new Vector3(1f, 2f, 0);
		        sd.transform.localScale = new Vector3(0.1f, 0.1f, 3f);
			}
			if ( null == velocityDirection ){ 
				GameObject vd = new GameObject("Velocity Direction");//车体方向对应的虚拟模型
				vd.transform.SetParent(transform, false);
				velocityDirection = vd.transform;
				vd.transform.localPosition = new Vector3(-1f, 2f, 0);
		        vd.transform.localScale = new Vector3(0.1f, 0.1f, 3f);
			}
		}

		// Any wheel whose hit normal is zero counts as off the ground, and then the whole helper
		// is skipped.
		for( int i=0; i<allWheelColliders.Length; i++){
			WheelHit wheelHit;
			allWheelColliders[i].getWheelCollider().GetGroundHit(out wheelHit);
			if (wheelHit.normal == Vector3.zero){
				return; // wheels arent on the ground so dont realign the rigidbody velocity
			}
		}

		Vector3 angularVelocity = rigidbody.angularVelocity;//车体三维角速度
		float localVelocityZ = rigidbody.transform.InverseTransformDirection(rigidbody.velocity).z;
		// Yaw rate in radians per second is converted to degrees. The clamped local forward speed
		// fades it out near standstill and flips it in reverse.
		float timeOfTurn = angularVelocity.y * Mathf.Clamp(localVelocityZ, -1f, 1f) * Mathf.Rad2Deg;// 每帧车子朝向应该在 Y 轴上偏转的度数
		// The velocity marker turns toward a third of that angle, clamped to ±45°. The blend
		// factor is fixedDeltaTime*20, for example 0.4 per step at a 0.02 s step.
		velocityDirection.localRotation = Quaternion.Lerp(velocityDirection.localRotation, Quaternion.AngleAxis(Mathf.Clamp(timeOfTurn / 3, -45f, 45f), Vector3.up), Time.fixedDeltaTime * 20f);
		steeringDirection.localRotation = Quaternion.Euler(0f, carWheelFL.getWheelCollider().steerAngle, 0f);
		// The side sign comes from comparing the two rotations' quaternion y components.
		int lr;
		if (steeringDirection.localRotation.y > velocityDirection.localRotation.y) {
			lr = 1;
		}else{
			lr = -1;
		}
		float headingChange = Quaternion.Angle(velocityDirection.localRotation, steeringDirection.localRotation) * lr;
		
		// Yaw correction as a velocity change. For example, headingChange 20° at 10 m/s forward
		// with strength 0.1 adds 20*(10/500)*0.1 = 0.04 rad/s.
		rigidbody.AddRelativeTorque(
				Vector3.up * (headingChange *
				(Mathf.Clamp(transform.InverseTransformDirection(rigidbody.velocity).z, -10f, 10f)/ 500f) *
				steerHelperAngularVelStrength ),
				ForceMode.VelocityChange
		);


		// Rotates the velocity by a fraction of this step's yaw change, so motion follows the new
		// heading. For example, a 2° turn with strength 0.1 turns the velocity by 0.1°. The
		// under-10° check also skips the jump when yaw wraps past 0/360.
		if (Mathf.Abs(oldRotation - transform.eulerAngles.y) < 10f) {
			var yRotateStep = (transform.eulerAngles.y - oldRotation) * (steerHelperLinearVelStrength / 2f);
			Quaternion velRotation = Quaternion.AngleAxis(yRotateStep, Vector3.up);
			rigidbody.velocity = velRotation * rigidbody.velocity;
		}

		oldRotation = transform.eulerAngles.y;

	}
		
	/**
	 * 车身稳定: 根据前后轮的横向滑移 对单侧车轮施加刹车。
	 */
	private void ESPCheck(){
		
		WheelHit frontLeftWheelHit;
		carWheelFL.getWheelCollider().GetGroundHit(out frontLeftWheelHit);
		WheelHit frontRightWheelHit;
		carWheelFR.getWheelCollider().GetGroundHit(out frontRightWheelHit);
		WheelHit backLeftWheelHit;
		carWheelBL.getWheelCollider().GetGroundHit(out backLeftWheelHit);
		WheelHit backRightWheelHit;
		carWheelBR.getWheelCollider().GetGroundHit(out backRightWheelHit);
		
		// Sideways slip is summed per axle, and the sum's sign says which way that axle is
		// sliding.
		float frontSideSlip = frontLeftWheelHit.sidewaysSlip + frontRightWheelHit.sidewaysSlip;
		float backSideSlip = backLeftWheelHit.sidewaysSlip + backRightWheelHit.sidewaysSlip;
		
		if ( Mathf.Abs(backSideSlip) >= ESPThreshold ){
			overSteering = true;
		}else{
			overSteering = false;
		}
		// Oversteer takes precedence, so at most one of the two flags is true.
		if ( Mathf.Abs(frontSideSlip) >= ESPThreshold && !overSteering ){
			underSteering = true;
		}else{
			underSteering = false;
		}
		
		if(overSteering || underSteering){
			ESPActive = true;
		}else{
			ESPActive = false;
		}
		
		// Understeer brakes a single rear wheel, chosen by the sign of the front slip, and cuts
		// its motor. For example, front slip 20, MaxBrakeTorque 7 and strength 100 put 1.4 on the
		// back left and 0 on the back right. These assignments replace the balanced brake values
		// rather than adding to them.
		if( underSteering ){
			m_backLeftBrakeTorqueSlip = MaxBrakeTorque * (Mathf.Clamp(frontSideSlip, 0f, float.PositiveInfinity) / ESPStrength);
			m_backRightBrakeTorqueSlip = MaxBrakeTorque * (Mathf.Clamp(-frontSideSlip, 0f, float.PositiveInfinity) / ESPStrength);
			m_backLeftMotorTorqueSlip = m_backLeftBrakeTorqueSlip > 0f ? 0f : m_backLeftMotorTorqueSlip;
			m_backRightMotorTorqueSlip = m_backRightBrakeTorqueSlip > 0f ? 0f : m_backRightMotorTorqueSlip;
		}
		
		// Oversteer does the same on the front axle, braking the front wheel on the side opposite
		// the rear slip's sign.
		if(overSteering){
			m_frontLeftBrakeTorqueSlip = MaxBrakeTorque * (Mathf.Clamp(-backSideSlip, 0f, float.PositiveInfinity) / ESPStrength);
			m_frontRightBrakeTorqueSlip = MaxBrakeTorque * (Mathf.Clamp(backSideSlip, 0f, float.PositiveInfinity) / ESPStrength);
			m_frontLeftMotorTorqueSlip = m_frontLeftBrakeTorqueSlip > 0f ? 0f : m_frontLeftMotorTorqueSlip;
			m_frontRightMotorTorqueSlip = m_frontRightBrakeTorqueSlip > 0f ? 0f : m_frontRightMotorTorqueSlip;
		}

	}
	
	/**
	 * 刹车辅助: 低速刹车时 施加与速度相反的力 加速停车。
	 */
	private void BrakeHelper(){
		if ( inputBrakeTorque > 0f ){
			
			Vector3 velocityRelativeTransform = transform.InverseTransformDirection(rigidbody.velocity);

			// Acts only while braking near a standstill, below the threshold in local forward
			// speed, and with three or four wheels grounded.
			if ( Mathf.Abs(velocityRelativeTransform.z) < brakeHelperThreshold ){
				int wheelOnGroundNum = 0;
				for(int i=0; i<allWheelColliders.Length; i++){
					if(allWheelColliders[i].m_onGround){
						wheelOnGroundNum++;
					}
				}				
				if( 3 == wheelOnGroundNum || 4 == wheelOnGroundNum ){
					// The force opposes local velocity on all three axes and scales with mass. For
					// example, 1000 kg, strength 10 and 0.3 m/s forward give -3000 N along local
					// z.
					rigidbody.AddRelativeForce( rigidbody.mass * brakeHelperStrength * -velocityRelativeTransform, ForceMode.Force);
				}
			}
		}
	}
	
	/**
	 * 计算车头(左前轮右前轮)偏向的角度: 打方向时 小车 头部偏移角度 。
	 */
	private void CalculationSteerAngle(){
		// Track width comes from the distance between the front wheels and wheel base from the
		// right-side wheels; both are measured in world space every frame.
		float trackWidth = (carWheelFL.transform.position -  carWheelFR.transform.position).magnitude;
		float wheelBase = (carWheelFR.transform.position -  carWheelBR.transform.position).magnitude;
		// Positive input steers right, so the right wheel is the inner one and takes the scaled
		// angle. The outer angle follows cot(outer) = cot(inner) + track/base; for example, inner
		// 30°, track 1.5 and base 2.5 give cot 1.732+0.6 = 2.332 and an outer angle of about
		// 23.2°.
		if(inputSteerAngle > 0){
			m_steerR = MaxSteerAngle * inputSteerAngle;
			if( m_steerR > m_maxSteerAngle ){
				m_steerR = m_maxSteerAngle;
			}
			m_steerL = Mathf.Rad2Deg * Mathf.Atan( 1f / ( Mathf.Tan( (90 - m_steerR ) * Mathf.Deg2Rad ) + trackWidth / wheelBase ) );
		}
		else if(inputSteerAngle < 0){
			// Mirror case for left turns: the left wheel is inner, and both angles come out
			// negative.
			m_steerL = MaxSteerAngle * inputSteerAngle;
			if( m_steerL < -m_maxSteerAngle ){
				m_steerL = -m_maxSteerAngle;
			}
			m_steerR = -Mathf.Rad2Deg * Mathf.Atan( 1f / ( Mathf.Tan( (90 + m_steerL ) * Mathf.Deg2Rad ) + trackWidth / wheelBase ) ); 
		}
		else{
			m_steerL = 0;
			m_steerR = 0;
		}
	}
	
	/// <summary>
	/// The light methods are called only on a state change, once when braking starts and once when
	/// it ends. Needs a CarLights among the children.
	/// </summary>
	private void SetCarTailLight(){
		if(PublicTools.IsFloatGreaterZero(inputBrakeTorque) || PublicTools.IsFloatGreaterZero(inputHandBrakeTorque)){
			if(m_carLights.tailLightsState == CarLights.CarLightState.OFF){
				m_carLights.OpenCarTailLights();
			}
		}else{
			if(m_carLights.tailLightsState == CarLights.CarLightState.ON){
				m_carLights.CloseCarTailLights();
			}
		}
	}
	
	/// <summary>
	/// Runs on the small-game start event and checks only this object's own active flag. It wakes
	/// the body so physics resumes immediately; the event data is not read.
	/// </summary>
	public void OnOpenEngine(SmallGameInfoStruct smallGameInfoStruct){
		if(gameObject.activeSelf){
			enabled = true;
			GetComponent<Rigidbody>().WakeUp();
		}
	}
	
	/// <summary>
	/// Counterpart of OnOpenEngine; it is not registered to any event in this class.
	/// </summary>
	public void OnCloseEngine(){
		if(gameObject.activeSelf){
			enabled = false;
			GetComponent<Rigidbody>().Sleep();
		}
	}
	
	/// <summary>
	/// Requires a CarExtremeInputUI on the same object. Setting enabled to false also triggers
	/// OnDisable, so the wheel calls below repeat what OnDisable already did.
	/// </summary>
	public void OnPauseGame(){
		if( !gameObject.activeSelf ){
			return;
		}
		
		m_carCamera.OnPauseGame();
		gameObject.GetComponent<CarExtremeInputUI>().OnPauseGame();
		enabled = false;
		// Velocities are saved before they are zeroed; swapping these steps would store zeros.
		recordPauseVelocity = GetComponent<Rigidbody>().velocity;
		recordPauseAngularVelocity = GetComponent<Rigidbody>().angularVelocity;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().Sleep();
		originPosition = transform.position; 
		originEulerAngles = transform.eulerAngles;
		
		setWheelEnable(carWheelFL, false);
		setWheelEnable(carWheelFR, false);
		setWheelEnable(carWheelBL, false);
		setWheelEnable(carWheelBR, false);
	}
	
	/// <summary>
	/// Setting enabled to true runs OnEnable, which re-enables the wheels and reapplies the centre
	/// of mass. The body is woken before its velocities are restored, and the pose is reset to
	/// where it was paused.
	/// </summary>
	public void OnResumeGame(){
		if( !gameObject.activeSelf ){
			return;
		}
		
		enabled = true;
		GetComponent<Rigidbody>().WakeUp();
		GetComponent<Rigidbody>().velocity = recordPauseVelocity;
		GetComponent<Rigidbody>().angularVelocity = recordPauseAngularVelocity;
		transform.position = originPosition;
		transform.eulerAngles = originEulerAngles;
		
		setWheelEnable(carWheelFL, true);
		setWheelEnable(carWheelFR, true);
		setWheelEnable(carWheelBL, true);
		setWheelEnable(carWheelBR, true);
		
		m_carCamera.OnResumeGame();
	}

}
