/*
 * The tyre friction curve a car's wheels are given (CarControl and CarSystemData hold one for the
 * forward and one for the sideways direction). CarWheel turns it into the wheel collider's curve.
 */
using System;
using UnityEngine;

/// <summary>
/// Tyre friction curve: friction peaks at extremumSlip and stays at asymptoteValue past asymptoteSlip
/// </summary>
[Serializable]
public class CarFrictionCurve
{
	public float extremumSlip = 1f;
	public float extremumValue = 1f;
	public float asymptoteSlip = 2f;
	public float asymptoteValue = 0.5f;
	public float stiffness = 1f;

	/// <summary>
	/// The wheel collider's curve, with the stiffness scaled by stiffnessFactor
	/// </summary>
	public WheelFrictionCurve ToWheelFrictionCurve(float stiffnessFactor)
	{
		WheelFrictionCurve curve = new WheelFrictionCurve();
		curve.extremumSlip = extremumSlip;
		curve.extremumValue = extremumValue;
		curve.asymptoteSlip = asymptoteSlip;
		curve.asymptoteValue = asymptoteValue;
		curve.stiffness = stiffness * stiffnessFactor;
		return curve;
	}
}
