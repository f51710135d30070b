/*
 * The views the player car's camera can take: CarCamera cycles through them and CamCarControl and
 * CamSmoothFollow place the camera by them.
 */

/// <summary>
/// View types of the player car's camera
/// </summary>
public enum CarCameraType
{
	/// <summary>Follows behind the car, free to swing</summary>
	FreeTurn,
	/// <summary>Locked behind the car</summary>
	LockBack,
	/// <summary>Inside the car</summary>
	LockInside,
	/// <summary>Locked at the car's side</summary>
	LockSideView,
	/// <summary>Orbits the car from the eye stick</summary>
	LockSelfAround,
}
