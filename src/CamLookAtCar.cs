/*
 * Orbits a camera around a target at a fixed distance, driven by drag deltas from a gesture
 * recognizer. Each late update adds the drag to the wanted yaw and pitch and eases the current
 * angles toward them. It then places the camera back from the target along that rotation and aims
 * it at the target, while a slow sine term keeps the yaw drifting. SetCameraInfo must supply
 * target and gesture; until then nothing moves.
 */
using UnityEngine;

public class CamLookAtCar : MonoBehaviour 
{
	public Transform target;
	public float distanceTarget = 6f;
	public float rotationAngleSpeed = 3f;
	
	private float wantedRotationAngle;
	private float wantedRotationAngleX;
	private float currentRotationAngle;
	private float currentRotationAngleX;
	
	private Quaternion currentRotation;
	private Vector3 currentPosition;
	
	public GestureRecognition gesture;
	public float minRotationAngleX;

    private float time;
	
	void setPosition()
	{
		if(null == target || null == gesture)
		{
            return;
		}

        float deltaMoveX = gesture.deltaMove.x * Time.deltaTime * 15f;
        float deltaMoveY = gesture.deltaMove.y * Time.deltaTime * 10f;
        // Caps the turn at 10 degrees per frame however fast the drag.
        deltaMoveX = Mathf.Clamp(deltaMoveX, -10f, 10f);
        deltaMoveY = Mathf.Clamp(deltaMoveY, -10f, 10f);
        wantedRotationAngle += deltaMoveX;
        wantedRotationAngleX -= deltaMoveY;
        // Only wraps upward past 360. LerpAngle below takes the shortest path, so the jump from
        // 360 to 0 doesn't swing the camera around.
        wantedRotationAngle = wantedRotationAngle > 360 ? 0 : wantedRotationAngle;
        // Pitch stays between minRotationAngleX and 45 degrees.
        wantedRotationAngleX = Mathf.Clamp(wantedRotationAngleX, minRotationAngleX, 45f);
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationAngleSpeed * Time.deltaTime);
        currentRotationAngleX = Mathf.LerpAngle(currentRotationAngleX, wantedRotationAngleX, rotationAngleSpeed * Time.deltaTime);
        currentRotation = Quaternion.Euler(currentRotationAngleX, currentRotationAngle, 0);
        currentPosition = target.position;
        // Steps back from the target opposite the view direction, so the camera sits
        // distanceTarget away, facing it.
        currentPosition -= currentRotation * Vector3.forward * distanceTarget;
        transform.position = currentPosition;
        transform.LookAt(target.position);
        DriftYaw();
        
	}
    void DriftYaw()
    {
        time += Time.deltaTime;
        // Integrates to 2(1 - cos time), so the wanted yaw sways between 0 and 4 degrees beyond
        // the drag input, with a period of about 6.3 seconds.
        wantedRotationAngle += Mathf.Sin(time) * Time.deltaTime * 2;
    }
    void LateUpdate()
    {
        setPosition();
    }

	public void SetCameraInfo(Transform _target , GestureRecognition _gesture, float _distanceTarget = 6, float rotationAngleX = 0, float rotationAngleY = 0)
	{
		target = _target;
		gesture = _gesture;
		distanceTarget = _distanceTarget;
		wantedRotationAngle = rotationAngleY;
		wantedRotationAngleX = rotationAngleX;		
		// Seeds the current angles from the camera's present pose, so the ease starts where the
		// camera already is instead of jumping.
		currentRotationAngleX = transform.localEulerAngles.x;
        currentRotationAngle = transform.localEulerAngles.y;
        
    }
}
