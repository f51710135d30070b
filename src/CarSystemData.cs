/*
 * Serializable bundle of car tuning values, grouped by Header attributes under the names
 * CarControl, CarExtremeInputUI, CarSetting, CarVisualShow and Rigidbody. It holds only default
 * values and carries no logic of its own.
 */
using System;
using UnityEngine;
[Serializable]
public class CarSystemData
{
    [Header("CarContol")]

    [Range(35f, 45f)]
    public float MaxSteerAngle = 45f;

    /// <summary>
    /// Range only bounds the inspector slider; a value assigned from code is not clamped.
    /// </summary>
    [Range(8f, 30f)]
    public float MaxMotorTorque = 15f;

    [Range(2f, 15f)]
    public float MaxBrakeTorque = 7f;

    [Range(4f, 15f)]
    public float motorPerformancePeak = 5f;

    /// <summary>
    /// tractionHelperAction defaults to false, while brakeHelperAction defaults to true.
    /// </summary>
    public bool  tractionHelperAction;

    public float skidmarksOffset;

    public float motorForceFactor = 1f;
    public float brakeForceFactor = 1f;
    public float sidewaysDriftFriction = 1f;
    public float frontSidewaysGrip = 1f;
    public float backSidewaysGrip = 1f;
    /// <summary>
    /// Both friction curves are created with the object, so they are not null unless replaced.
    /// </summary>
    public CarFrictionCurve forwardWheelFriction = new CarFrictionCurve();
    public CarFrictionCurve sideswayWheelFriction = new CarFrictionCurve();
    public float MaxStaticFriction = 2000f;
    public float airDrag = 6.6000004f;
    public float frictionDrag = 30f;
    public bool  isMaxSpeedLimit = true;
    public float MaxSpeed = 60f;
    public float MaxSpeedReversing = 15f;
    public float ESPThreshold = 10f;
    public float ESPStrength = 100f;
    public float ABSThreshold = 0.25f;
    public float TCSThreshold = 0.25f;
    public float TCSStrength = 1f;
    public float steerHelperLinearVelStrength = 0.1f;
    public float steerHelperAngularVelStrength = 0.1f;
    public float tractionHelperThreshold = 5f;
    public float tractionHelperStrength = 10f;
    public bool brakeHelperAction = true;
    public float brakeHelperThreshold = 0.5f;
    public float brakeHelperStrength = 10f;

    /// <summary>
    /// These two share names with CarExtremeInputUI's inspector fields but are separate values with
    /// their own slider ranges.
    /// </summary>
    [Header("CarExtremeInputUI")]
    [Range(0.5f, 5f)]
    public float steerAngleDeltaSpeed = 2f;

    [Range(0.5f, 10f)]
    public float motorTorqueSpeed = 2f;

    [Header("CarSetting")]
    public CarSetting.TractionAxleType m_tractionAxleType = CarSetting.TractionAxleType.FourDrive;

    [Header("CarVisualShow")]

    public float forwardSkidmarksBegin = 1.5f;
    public float forwardSkidmarksRange = 1f;
    public float sidewaysSkidmarksBegin = 1.5f;
    public float sidewaysSkidmarksRange = 1f;
    public float skidmarksWidth = 0.5f;
    public float forwardSmokeBegin = 5f;
    public float forwardSmokeRange = 3f;
    public float sidewaysSmokeBegin = 4f;
    public float sidewaysSmokeRange = 3f;
    /// <summary>
    /// The smoke timing defaults rise in order: start 2, peak 8, max 10.
    /// </summary>
    public float smokeStartTime = 2f;

    public float smokePeakTime = 8f;
    public float smokeMaxTime = 10f;


    [Header("Rigidbody")]
    public float mass = 1200f;

    public float Drag = 0.05f;
    public float angularDrag = 0.5f;
}
