/*
 * Evaluates quadratic and cubic Bézier curves one component at a time, and builds a control point
 * for the quadratic curve. getSecondCurveMiddlePos produces the p1 that SecondCurve bends toward.
 * t is never clamped, so values outside 0..1 extrapolate past the end points.
 */
using UnityEngine;
public static class BezierCurve
{
	/// <summary>
	/// Expanded form of (1-t)²v1 + 2t(1-t)p1 + t²v2. t = 0 gives v1, and t = 1 gives v2 - 2p1 + v1
	/// + v1 + 2p1 - 2v1 = v2.
	/// </summary>
	public static Vector3 SecondCurve (float t, Vector3 v1, Vector3 v2, Vector3 p1)
	{
		Vector3 returnPosition = Vector3.zero;
		returnPosition.x = t * t * (v2.x - 2f * p1.x + v1.x) + v1.x + 2f * t * (p1.x - v1.x);
		returnPosition.y = t * t * (v2.y - 2f * p1.y + v1.y) + v1.y + 2f * t * (p1.y - v1.y);
		returnPosition.z = t * t * (v2.z - 2f * p1.z + v1.z) + v1.z + 2f * t * (p1.z - v1.z);
		return returnPosition;
	}

	/// <summary>
	/// aimPosition：终点
	/// startPosition：起始点
	/// distanceRatio：距离比率
	/// middleYRatio：高度比率
	/// deviationAngle：偏移角度（自己的右手方向）
	/// </summary>
	public static Vector3 getSecondCurveMiddlePos (Vector3 aimPosition, Vector3 startPosition, float distanceRatio = 0, float middleYRatio = 0, float deviationAngle = 0)
	{
		Vector3 returnPosition = Vector3.zero;
		float length = Vector3.Distance (aimPosition, startPosition);

		Vector3 positionDir = (aimPosition - startPosition).normalized;

		// Horizontal perpendicular to the direction: forward (0,0,1) gives (1,0,0), which is the
		// right side in Unity's left-handed axes, while a purely vertical direction gives zero.
		Vector3 rightHandDir = new Vector3 (positionDir.z, 0, -positionDir.x).normalized;

		returnPosition = startPosition + length * distanceRatio * positionDir;

		// Lifts the point along direction + up, tilted sideways by tan(angle). Example: start
		// (0,0,0), aim (0,0,10), ratios 0.5 and 0.2, angle 0 give base (0,0,5), offset
		// 2·(0,1,1)/√2, result about (0,1.41,6.41).
		returnPosition += length * middleYRatio * (positionDir + Vector3.up + Mathf.Tan (deviationAngle * Mathf.Deg2Rad) * rightHandDir).normalized;

		return returnPosition;
	}

	/// <summary>
	/// Cubic Bernstein form: t = 0 gives v1 and t = 1 gives v2, while p1 and p2 only pull the path.
	/// </summary>
	public static Vector3 ThreeCurve (float t, Vector3 v1, Vector3 v2, Vector3 p1, Vector3 p2)
	{
		Vector3 returnPosition = Vector3.zero;
		returnPosition.x = (1 - t) * (1 - t) * (1 - t) * v1.x + 3 * t * (1 - t) * (1 - t) * p1.x + 3 * t * t * (1 - t) * p2.x + t * t * t * v2.x;
		returnPosition.y = (1 - t) * (1 - t) * (1 - t) * v1.y + 3 * t * (1 - t) * (1 - t) * p1.y + 3 * t * t * (1 - t) * p2.y + t * t * t * v2.y;
		returnPosition.z = (1 - t) * (1 - t) * (1 - t) * v1.z + 3 * t * (1 - t) * (1 - t) * p1.z + 3 * t * t * (1 - t) * p2.z + t * t * t * v2.z;
		return returnPosition;
	}
}
