/*
 * Turns A/D/W/S keys, or the public Move calls, into smoothed drive input for CarControl. Key
 * handlers only set targets. Each Update eases the steering and the forward and reverse torques
 * toward those targets. setInput then picks a gear from the car's velocity and writes motor,
 * brake, steering and handbrake values. Reset-position events, registered while the component is
 * enabled, and pause calls clear the inputs.
 */
using UnityEngine;

public class CarExtremeInputUI : CarExtremeInput<CarExtremeInputUI>
{
    float inputSteerAngle;
    [Range(2f, 10f)]
    public float steerAngleDeltaSpeed = 2f;

    private float currentSteerAngle;

    private float inputHandBrakeTorque;

    private float currentForwardMotorTorque;
    private float inputMotorTorque;
    private float currentBackMotorTorque;

    /// <summary>
    /// Signed twin of currentForwardMotorTorque, kept between -1 and 0; its negation,
    /// currentBackMotorTorque, is the reverse pedal in 0 to 1.
    /// </summary>
    private float backMotorTorque;
    [Range(0.5f, 10f)]
    public float motorTorqueSpeed = 2f;

    float speedForward;
    float speedSideways;
    float speedRotation;

    float GEARSPEEDMIN = 0.01f;
    float SPEEDMIN = 0.1f;

    private bool m_bBrakeRelease;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            MoveToLeft();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            MoveToRight();
        }
        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
        {
            MoveToForward();
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            MoveToFront();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            MoveToBack();
        }
        if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.S))
        {
            MoveToNull();
        }
        // The rate factor is 0.5 plus cos(π/2 · angle): 1.5 at centre and 0.5 at full lock, so
        // with steerAngleDeltaSpeed 2 the wheel moves 3 units per second near centre and 1 near
        // the end.
        currentSteerAngle       = Mathf.MoveTowards(currentSteerAngle, inputSteerAngle, (0.5f + Mathf.Cos(Mathf.PI/ 2 * currentSteerAngle)) * Time.deltaTime * steerAngleDeltaSpeed);

        // With inputMotorTorque 1, the forward value ramps up at motorTorqueSpeed per second while
        // the reverse value stays clamped at 0; -1 does the opposite.
        currentForwardMotorTorque = Mathf.MoveTowards(currentForwardMotorTorque, inputMotorTorque, motorTorqueSpeed * Time.deltaTime);
        currentForwardMotorTorque = Mathf.Clamp(currentForwardMotorTorque, 0f, 1f);

        backMotorTorque         = Mathf.MoveTowards(backMotorTorque, inputMotorTorque, motorTorqueSpeed * Time.deltaTime);
        backMotorTorque         = Mathf.Clamp(backMotorTorque, -1f, 0f);

        currentBackMotorTorque  = -backMotorTorque;

        setInput();
    }
    void setInput()
    {

        speedForward = Vector3.Dot(m_carControl.rigidbody.velocity, m_carControl.transform.forward);
        speedSideways = Vector3.Dot(m_carControl.rigidbody.velocity, m_carControl.transform.right);
        float speedSquare = speedForward * speedForward;

        // speedSquare below 0.01 means under 0.1 m/s forward or backward; with little sideways
        // speed as well, the car counts as stopped, goes to neutral and allows a gear change.
        if (speedSquare < GEARSPEEDMIN && speedForward < SPEEDMIN && Mathf.Abs(speedSideways) < SPEEDMIN)
        {
            m_carControl.inputGear = 0;
            m_bBrakeRelease = true;
        }
        if (m_bBrakeRelease)
        {
            if (speedSquare < GEARSPEEDMIN)
            {
                if (PublicTools.IsFloatGreaterZero(currentForwardMotorTorque))
                {
                    m_carControl.inputGear = 1;
                }
                if (PublicTools.IsFloatGreaterZero(currentBackMotorTorque))
                {
                    m_carControl.inputGear = -1;
                }
            }
            else
            {
                // While released but rolling, either pedal sets the gear to match the direction of
                // travel; pressing S while drifting forward gives gear 1, so that pedal brakes.
                if (speedForward > 0f && m_carControl.inputGear <= 0)
                {
                    if (currentForwardMotorTorque > 0f || currentBackMotorTorque > 0f)
                    {
                        m_carControl.inputGear = 1;
                    }
                }
                if (speedForward < 0f && m_carControl.inputGear >= 0)
                {
                    if (currentForwardMotorTorque > 0f || currentBackMotorTorque > 0f)
                    {
                        m_carControl.inputGear = -1;
                    }
                }
            }
        }
        float fMotorTorque;
        float fBrakeTorque;
        // In reverse gear the reverse ramp drives and the forward ramp brakes; otherwise the roles
        // swap, so holding S while rolling forward in gear 1 brakes instead of driving backward.
        if (m_carControl.inputGear < 0)
        {
            fMotorTorque = currentBackMotorTorque;
            fBrakeTorque = currentForwardMotorTorque;
        }
        else
        {
            fMotorTorque = currentForwardMotorTorque;
            fBrakeTorque = currentBackMotorTorque;
        }
        // Once a gear is chosen the release flag clears, so the gear stays fixed until the car
        // nearly stops again.
        if (m_carControl.inputGear != 0)
        {
            m_bBrakeRelease = false;
        }
        m_carControl.inputMotorTorque       = fMotorTorque;
        m_carControl.inputBrakeTorque       = fBrakeTorque;
        m_carControl.inputSteerAngle        = currentSteerAngle;
        m_carControl.inputHandBrakeTorque   = inputHandBrakeTorque;
    }
    void OnEnable()
    {
        CarSetting.RegisterOnResetPositionListener(OnResetPositionListener);
    }


    void OnDisable()
    {
        CarSetting.UnRegisterOnResetPositionListener(OnResetPositionListener);
    }

    public void MoveToLeft()
    {
        this.inputSteerAngle       = -1f;
    }

    public void MoveToRight()
    {
        this.inputSteerAngle       = 1f;
    }

    public void MoveToForward()
    {
        this.inputSteerAngle       = 0f;
    }
    public void MoveToSteerWheel(float _inputSteerAngle)
    {
        this.inputSteerAngle       = _inputSteerAngle;
    }

    /// <summary>
    /// Each new pedal press restarts both ramps from zero, so the previous pedal's torque never
    /// carries over.
    /// </summary>
    public void MoveToFront()
    {
        this.currentForwardMotorTorque  = 0f;
        this.backMotorTorque            = 0f;
        this.inputMotorTorque           = 1f;
    }

    public void MoveToBack()
    {
        this.currentForwardMotorTorque = 0f;
        this.backMotorTorque = 0f;
        this.inputMotorTorque = -1f;
        Singleton<CamCarControl>.Instance.m_camSmoothFollow.Brake();
    }

    public void MoveToNull()
    {
        this.currentForwardMotorTorque  = 0f;
        this.backMotorTorque            = 0f;
        this.inputMotorTorque           = 0f;
        this.inputHandBrakeTorque       = 0f;

    }

    /// <summary>
    /// The motor target drops to zero and the handbrake goes full; only MoveToNull clears the
    /// handbrake.
    /// </summary>
    public void MoveHandBrake()
    {
        this.inputMotorTorque       = 0f;
        this.inputHandBrakeTorque   = 1f;
    }
    /// <summary>
    /// In Trial levels the trailer request goes to CarTrigger, otherwise to CarSetting.
    /// </summary>
    public void UseTrailer()
    {
        if (GlobalData.GetGameLevelType() != GameLevelType.Trial)
        {
            this.m_carSetting.UseTrailer();
        }
        else
        {
            GetComponent<CarTrigger>().UseTrailer();
        }
    }
    public void UseRepair()
    {
        CarDamage carDamage = transform.GetComponent<CarDamage>();
        if (null != carDamage)
        {
            carDamage.UseRepair();
        }
    }
    #region EventBus Callback
    public void OnResetPositionListener()
    {
        MoveToNull();
        MoveToForward();
    }
    public void OnPauseGame()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        MoveToNull();
    }
    #endregion
}
