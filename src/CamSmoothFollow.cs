/*
 * Chase camera for the player's car. In free-turn mode, each late update eases height and yaw
 * toward a point behind the target and swings round to face the car while reversing. It also
 * widens the field of view with speed, rolls with sideways slip, lifts on slopes and keeps clear
 * of walls through CamThroughWall. In the locked modes it copies the anchor transform exactly.
 * Brake and Collision, called from outside, set shake and field-of-view values that Update decays,
 * and the crash offset goes on the pivot child. Init must run before any free-turn late update.
 */
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour
{
	public Camera camera;
	
	[HideInInspector]
	public CarControl m_carControl;
	[HideInInspector]
	public CamThroughWall m_camThroughWall;
	
	[HideInInspector]
	public Transform playerTrans;
	[HideInInspector]
	public Rigidbody playerRigid;
	
	public Transform target;
	public Transform pivot;
	public Transform childCamera;
	
	public float distanceTarget = 10f;
	public float heightTarget = 5f;
	public float targetHeightRatio = 0.5f;
	public float heightFollowSpeed = 2.0f;
	
	float wantedHeight;
	public float currrentDistanceTarget;
	public float currrentHeightTarget;
	float currentHeight;
	
	float wantedRotationAngle;
	public float rotationAngleSpeedMin = 0.5f;
	public float rotationAngleSpeedMax = 3f;
	public float rotationAngleSpeed = 3f;
	float currentRotationAngle;
	
	Quaternion currentRotation = Quaternion.identity;
	Vector3 currentPosition;
	
	float visualAngleRatio = 1f;
	float currentVisualAngleRatio = 1f;
	public float visualAngleRatioSpeed = 20;
	
	float time = 0;
	float index = 0;
	float tiltAngle;
	float tiltHeight;
	float brakeIndex;
	public float targetFieldOfView = 60f;
	public float minimumFOV = 55f;
	public float maximumFOV = 70f;
	public float maximumTilt = 15f;
	
	float speed;
	
	Vector3 collisionPos;
	Quaternion collisionRot;
	
	[HideInInspector]
	public CarCameraType carCameraType = CarCameraType.FreeTurn;
	
	public bool IsThroughWall = true;
	
	public void Init(CarControl carControl)
	{
		m_carControl = carControl;
		playerTrans = m_carControl.transform;
		playerRigid = m_carControl.rigidbody;
		CarCamera carCamera = m_carControl.gameObject.GetComponent<CarCamera>();
		if(null != carCamera)
		{
			target = carCamera.cameraLookPosition;
			distanceTarget = carCamera.distanceTarget;
			heightTarget = carCamera.heightTarget;
			targetHeightRatio = carCamera.targetHeightRatio;
		}
		
		m_camThroughWall = gameObject.GetComponent<CamThroughWall>();
		m_camThroughWall._target = target;
		m_camThroughWall.heightTarget = heightTarget;
		m_camThroughWall.targetHeightRatio = targetHeightRatio;
		currentHeight = target.position.y;
		currentRotationAngle = target.eulerAngles.y;
		// Seeding height and yaw from the target makes the first frame start behind the car
		// instead of easing in from zero.
		time = 1;
	}
	/// <summary>
	/// 恢复到原始视角
	/// </summary>
	public void RecoveryOrigin()
	{
		if(target)
		{
			currentHeight = target.position.y;
            currentRotationAngle = target.eulerAngles.y;
		}
	}
	
	void setRotationAngleSpeed()
	{
		// Forward speed in km/h, taken from the car-local z velocity; it is negative when
		// reversing.
		speed = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3.6f;
		
		// Beyond 10 km/h either way the view commits to front or back. In between, 0.1 lets the
		// view drift slowly toward behind the car.
		if(speed < -10f)
		{
			visualAngleRatio = -1f;
		}
		else if(speed > 10f)
		{
			visualAngleRatio = 1f;
		}
		else
		{
			visualAngleRatio = 0.1f;
		}
		
		// Yaw follows faster as the car speeds up: with the defaults, 30 m/s gives 1.75.
		rotationAngleSpeed = Mathf.Lerp(rotationAngleSpeedMin, rotationAngleSpeedMax, Mathf.InverseLerp(0.0f, 60.0f, playerRigid.velocity.magnitude));
	}
	
	void setPosition()
	{
		if(null == target) return;
		wantedHeight = heightTarget + target.position.y;
		currentHeight = Mathf.Lerp(currentHeight,wantedHeight,heightFollowSpeed * Time.deltaTime);
		
		// Speed pushes the base from 55 to 70, reached at 150 km/h. The cosine of index wobbles ±5
		// after a crash and settles at +5 when index is 0, so a stopped car sees 60. The brake
		// term can subtract up to 30.
		targetFieldOfView = Mathf.Lerp(minimumFOV,maximumFOV,speed / 150f)+5f * Mathf.Cos(1f * index)+(-30f) * Mathf.Sin(brakeIndex);
		
		// Rolls against sideways slip. The integer cast turns the lateral velocity into a sign,
		// and the slip over 50 m/s sets the fraction. Example: 10 m/s to the right gives -15 times
		// 0.2, so -3 degrees.
		tiltAngle = Mathf.Lerp(0f,maximumTilt * (int)Mathf.Clamp(-playerTrans.InverseTransformDirection(playerRigid.velocity).x, -1f, 1f),(Mathf.Abs(playerTrans.InverseTransformDirection(playerRigid.velocity).x)) / 50f);
		
		// Integrates toward +1 or -1 at 20 per second, so a full flip of the view takes about 0.1
		// seconds.
		currentVisualAngleRatio += visualAngleRatio * visualAngleRatioSpeed * Time.deltaTime;
		currentVisualAngleRatio = Mathf.Clamp(currentVisualAngleRatio, -1f, 1f);
		
		// Ratio 1 keeps the camera straight behind the car. Ratio -1 adds 180 degrees and puts the
		// camera in front of the car, looking back at it.
		wantedRotationAngle = target.eulerAngles.y - (currentVisualAngleRatio - 1f) * 90f;
		
		
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationAngleSpeed * Time.deltaTime);
		currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Lifts the camera when the car pitches. At 5 degrees, (1 - cos) is about 0.0038, and
		// times 150 that gives about 0.57, capped at 1.5.
		tiltHeight = Mathf.Lerp (tiltHeight,Mathf.Clamp((1f-Mathf.Cos(Mathf.Deg2Rad * playerTrans.eulerAngles.x)) * 150f,0f,1.5f), Time.deltaTime);
		
		currentPosition = target.position;
		currentPosition -= currentRotation * Vector3.forward * distanceTarget;
		currentPosition.y = currentHeight + tiltHeight;
		
		if(IsThroughWall)
		{
			transform.position = m_camThroughWall.GetThroughWallPosition(currentPosition);
		}
		else
		{
			transform.position = currentPosition;
		}
		
		// Aims above the target by targetHeightRatio of heightTarget, 2.5 with the defaults.
		transform.LookAt(target.position + Vector3.up * targetHeightRatio * heightTarget);
		// Roll is kept within 5 degrees either way, even though tilt can reach maximumTilt.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -5, 5));
		
		collisionPos = Vector3.Lerp(collisionPos,Vector3.zero,Time.deltaTime * 5);
		collisionRot = Quaternion.Lerp(collisionRot,Quaternion.identity, Time.deltaTime * 5);
		// The crash offset lives on the pivot child, not on this transform, so the LookAt above
		// doesn't erase it. Both the offset and the pivot ease back to rest at rate 5.
		pivot.transform.localPosition = Vector3.Lerp(pivot.transform.localPosition,collisionPos, Time.deltaTime * 5);
		pivot.transform.localRotation = Quaternion.Lerp(pivot.transform.localRotation,collisionRot, Time.deltaTime * 5);
	}
	
	void Update()
	{
		if(index > 0)
		{
			// index falls 5 per second and brakeIndex 1 per second, so crash wobble lasts up to 2
			// seconds and a full brake dip about 1.6.
			index -= Time.deltaTime * 5;
		}
		if(brakeIndex > 0)
		{
			brakeIndex -= Time.deltaTime;
		}
		if(carCameraType == CarCameraType.LockInside)
		{
			// The inside view keeps a fixed 60 degrees, ignoring speed and shake.
			camera.fieldOfView = 60;
		}
		else
		{
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView,targetFieldOfView, Time.deltaTime * 3);
		}
	}
	
	void LateUpdate ()
	{
        if (null == target) return;
		switch (carCameraType)
		{
			case CarCameraType.FreeTurn:
				// Speed must be refreshed before setPosition, which reads it for the field of
				// view.
				setRotationAngleSpeed();
				setPosition();
				break;
			case CarCameraType.LockBack:
			case CarCameraType.LockInside:
			case CarCameraType.LockSideView:
			case CarCameraType.LockSelfAround:
				transform.position = target.position;
				transform.rotation = target.rotation;
				break;
			default:
				break;
		}
		
		
	}
	
	public void Brake()
	{
		if(!enabled || carCameraType != CarCameraType.FreeTurn) return;
		// Braking at 100 km/h gives 1.5 radians, nearly the full 30-degree dip; reversing clamps
		// to 0.
		brakeIndex = Mathf.Clamp(speed * 0.015f, 0f, Mathf.Deg2Rad * 90);
	}
	
	public void Collision(Collision collision)
	{
		if(!enabled || carCameraType != CarCameraType.FreeTurn) return;
		Vector3 relativeVelocity = collision.relativeVelocity;
		
		// Scales the hit down by how vertical the contact normal is, so ground contacts barely
		// count and side walls count fully.
		relativeVelocity *= (1f - Mathf.Abs(Vector3.Dot(transform.up,collision.contacts[0].normal)));
		
		float directionFactor = Mathf.Abs(Vector3.Dot(collision.contacts[0].normal,relativeVelocity.normalized));
		// Only hits that are fast and head-on enough, at least 5 m/s after both reductions, shake
		// the camera.
		if(relativeVelocity.magnitude * directionFactor >= 5)
		{
			Vector3 temp = transform.InverseTransformDirection(relativeVelocity)/30f;
			collisionPos -= temp * 3;
			// The rotation kick swaps axes: the forward part pitches the pivot, the vertical part
			// yaws it and the sideways part rolls it.
			collisionRot = Quaternion.Euler(new Vector3(-temp.z * 30,-temp.y * 30,-temp.x * 30));
			targetFieldOfView = camera.fieldOfView - Mathf.Clamp(collision.relativeVelocity.magnitude,0,15);
			// Example: a 20 m/s impact sets index to 4, about 0.8 seconds of wobble, and lowers
			// the target field of view by 15.
			index = Mathf.Clamp(collision.relativeVelocity.magnitude / 5,0,10);
		}
	}
	
}
