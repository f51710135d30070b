/*
 * Bobs a boat in place. Each frame it rebuilds a height and a tilt on top of the position and
 * Euler angles captured in Start, all driven by one phase value that grows by 0.1 per second.
 */
using UnityEngine;

public class BoatControl : MonoBehaviour
{
	public static float seaLevelHeight = 0.5f;
	public float angleSpeedX = 6;
	public float angleSpeedY = 3f;
	public float angleSpeedZ = 2f;
	public float chassisHeight = 0.8f;
	private float currentAngle = 0;

	private Vector3 originPosition = Vector3.zero;
	private Vector3 originEulerAngles = Vector3.zero;

	private void Start ()
	{
		originPosition = transform.position;
		originEulerAngles = transform.eulerAngles;
	}

	private void Update ()
	{
		if (currentAngle > 360) {
			currentAngle = Mathf.Repeat (currentAngle, 2 * Mathf.PI * Mathf.Deg2Rad);
		}

		Vector3 calculatePosition = originPosition;
		// currentAngle is scaled by Rad2Deg (about 57.3) before Sin, so the bob advances about 5.7
		// radians per second, and the height swings 0.5 above and below seaLevelHeight +
		// chassisHeight.
		calculatePosition.y = Mathf.Sin (currentAngle * Mathf.Rad2Deg) * 0.5f + seaLevelHeight + chassisHeight;
		transform.position = calculatePosition;

		Vector3 targetEulerAngles = Vector3.zero;
		targetEulerAngles.x = Mathf.Sin (currentAngle * Mathf.Rad2Deg) * angleSpeedX;
		targetEulerAngles.z = Mathf.Cos (currentAngle * Mathf.Rad2Deg) * angleSpeedZ;
		targetEulerAngles.y = Mathf.Sin (currentAngle * Mathf.Rad2Deg) * angleSpeedY;
		// The offsets are added to the captured angles, so the rest pose set in the scene is kept.
		targetEulerAngles += originEulerAngles;
		transform.eulerAngles = targetEulerAngles;

		currentAngle += Time.deltaTime * 0.1f;
	}
}
