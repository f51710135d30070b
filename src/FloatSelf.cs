/*
 * Bobs the object along one world axis around its starting position, following a sine of a phase
 * that starts at a random value.
 */
using UnityEngine;

public class FloatSelf : MonoBehaviour 
{
	private Vector3 originPosition;
	public static float PI=3.1415925f;

	public enum FloatDirection
	{
		X = 1,
		Y = 2,
		Z =3
	};

	public FloatDirection rotateDirection = FloatDirection.Y;

	public float floatRange=5;
	public float floatSpeed = 5;

	private float angleRad;
    private Vector3 directionVector3=Vector3.up;
	// Use this for initialization
	void Start () 
	{
		originPosition = transform.position;
        switch (rotateDirection)
        {
            case FloatDirection.X: directionVector3 = new Vector3(1, 0, 0); break;
            case FloatDirection.Y: directionVector3 = new Vector3(0, 1, 0); break;
            case FloatDirection.Z: directionVector3 = new Vector3(0, 0, 1); break;
        }
		angleRad = Random.value * 2 * PI;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The phase grows by floatSpeed radians per second, so the offset stays within
		// ±floatRange. At a phase of π/2 the object sits floatRange below its origin on the chosen
		// axis.
		angleRad += Time.deltaTime * floatSpeed;
		angleRad = angleRad > 2 * PI ? 0 : angleRad;
        transform.position = originPosition - floatRange * Mathf.Sin(angleRad) * directionVector3;
	}

}
