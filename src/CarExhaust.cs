/*
 * Plays the child exhaust particle systems when the gear rises and during hard braking, setting
 * isPlaySound each time for another component to read and clear through SetIsPlaySound.
 */
using UnityEngine;


public class CarExhaust : MonoBehaviour
{
    public ParticleSystem[] particles;
    int length;

    private CarGearDetect m_carGearDetect;
    private CarControl    m_carControl;

    [HideInInspector]
    public bool isPlaySound;

    private int       lastGear;
    private float     time;
    public  float     minExhaustBrakeSpeed = 60f;
    void Awake()
    {
        m_carControl = gameObject.GetComponentInParent<CarControl>();

        m_carGearDetect = gameObject.GetComponentInParent<CarGearDetect>();
        particles       = gameObject.GetComponentsInChildren<ParticleSystem>();

        length          = particles.Length;
    }

    // Update is called once per frame
    void Update ()
    {
        if( lastGear < m_carGearDetect.currentGearNum )
        {
            for (int i = 0; i < length; i++)
            {
                if (!particles[i].isPlaying)
                {
                    particles[i].Play();
                }
            }
            isPlaySound = true;
        }
        // The stored gear is floored at 1, so coming out of reverse or neutral into first fires
        // nothing; only a rise to second or higher does, for example 1 to 2.
        lastGear = m_carGearDetect.currentGearNum < 1 ? 1 : m_carGearDetect.currentGearNum;


        time = time + Time.deltaTime;
        // Needs over 60 km/h by default with the brake held; time keeps counting between bursts,
        // so bursts come at most every 3 seconds.
        if (m_carGearDetect.speedKMP > minExhaustBrakeSpeed && m_carControl.inputBrakeTorque > 0 && time > 3 )
        {
            for (int i = 0; i < length; i++)
            {
                if (!particles[i].isPlaying)
                {
                    particles[i].Play();
                }
            }
            time = 0;
            isPlaySound = true;
        }
    }

    public bool GetIsPlaySound()
    {
        return isPlaySound;
    }
    public void SetIsPlaySound(bool state = false)
    {
        isPlaySound = state;
    }
}
