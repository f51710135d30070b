/*
 * The views the player car's camera can take: CarCamera cycles through them and CamCarControl and
 * CamSmoothFollow place the camera by them.
 */

/// <summary>
/// 车载相机的视角类型
/// </summary>
public enum CarCameraType
{
	/// <summary>自由跟随(可拖动旋转)</summary>
	FreeTurn,
	/// <summary>锁定车后</summary>
	LockBack,
	/// <summary>车内视角</summary>
	LockInside,
	/// <summary>侧面视角</summary>
	LockSideView,
	/// <summary>摇杆环视自身</summary>
	LockSelfAround,
}
