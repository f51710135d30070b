/*
 * Moves the object round a circle of radius floatRange centered on its starting local position, at
 * floatSpeed radians per second. It starts below the center and turns clockwise, and the angle
 * drops back to 0 after 2π.
 */
using UnityEngine;

public class SpecialEffectFloat : MonoBehaviour 
{
	public static float PI = 3.1415925f;
	public float floatRange = 5;
	public float floatSpeed = 5;
	private Vector3 originPosition;
	private float angleRad;
				
	void Awake () 
	{
		originPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		angleRad += Time.deltaTime * floatSpeed;
		angleRad = angleRad > 2 * PI ? 0 : angleRad;
		transform.localPosition = originPosition - floatRange * Mathf.Sin(angleRad) * Vector3.right - floatRange * Mathf.Cos(angleRad) *Vector3.up;
	}
}
