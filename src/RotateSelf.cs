/*
 * Spins the object about one local axis at rotateSpeed degrees per second; the default of 60 makes
 * a full turn every six seconds.
 */
using UnityEngine;

public class RotateSelf : MonoBehaviour {

    public enum RotateDirection
    {
        X=1,
        Y=2,
        Z=3,
    }
    public RotateDirection rotateDirection = RotateDirection.Y;
    public float rotateSpeed = 60;

    private Vector3 directionVector3 = Vector3.zero;
	
	void Start ()
    {
        // The axis is chosen once in Start, so changing rotateDirection afterwards has no effect.
        switch (rotateDirection)
        {
            case RotateDirection.X:
                directionVector3 = new Vector3(1, 0, 0);
                break;
            case RotateDirection.Y:
                directionVector3 = new Vector3(0, 1, 0);
                break;
            case RotateDirection.Z:
                directionVector3 = new Vector3(0, 0, 1);
                break;
            default:
                break;
        }
	}
	
	void Update ()
    {
        transform.Rotate(directionVector3, rotateSpeed * Time.deltaTime);
	}
}
