/*
 * Orbits a camera around a target from joystick input: stick x sets yaw and stick y sets pitch.
 * Each LateUpdate the angles ease toward those goals, and the camera sits distanceTarget away,
 * facing the target.
 */
using UnityEngine;

public class CarCameraAround : MonoBehaviour
{
	public enum InputType
	{
		JoyStick = 1,
		Gesture,
	}
	
	public InputType			inputType = InputType.JoyStick;
	public Transform			target;
	public float 				distanceTarget = 6.0f;
	public float 				rotationAngleSpeed = 3.0f;

	private float 				wantedRotationAngle;
	private float 				wantedRotationAngleX;
	private float 				currentRotationAngle;
	private float 				currentRotationAngleX;
	private Quaternion			currentRotation;
	private Vector3				currentPosition;
	
	[HideInInspector]
	public UIJoyStick			joyStick;
	[HideInInspector]
	public GestureRecognition	gesture;		

	void setPosition()
	{
		if(null == target || null == joyStick)
			return;
		
		//joyStick stick
		float x = joyStick.joyStickPosX;
		float y = joyStick.joyStickPosY;
		
		//------------------transformation---------------------	
		
		wantedRotationAngle  = x * 180;		
		// Stick y in -1..1 becomes 0..60 degrees, then is clamped to 10..60: y = -1 gives 10 and y
		// = 0 gives 30. Stick x = 0.5 gives 90 degrees of yaw.
		wantedRotationAngleX = (y + 1) * 60 * 0.5f;
		wantedRotationAngleX = Mathf.Clamp(wantedRotationAngleX, 10, 60);

		// LerpAngle eases by the shortest way round the circle, at a rate scaled by frame time.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationAngleSpeed * Time.deltaTime);	
		currentRotationAngleX = Mathf.LerpAngle(currentRotationAngleX, wantedRotationAngleX, rotationAngleSpeed * Time.deltaTime);	
		
		currentRotation = Quaternion.Euler(currentRotationAngleX, currentRotationAngle, 0);
		
		currentPosition = target.position;
		currentPosition -= currentRotation * Vector3.forward * distanceTarget;
		
		transform.position = currentPosition;
		transform.LookAt(target.position);
	}
		
	// Update is called once per frame
	void LateUpdate()
	{
		setPosition();
	}
}
