/*
 * Estimates a gear from the rigidbody's speed. Update refreshes speedKMP (m/s times 3.6) every
 * frame. Every intervalDetectTime seconds, setCarGear counts speed thresholds to set
 * currentGearNum. Game pause and resume turn the component off and on.
 */
using UnityEngine;
public class CarGearDetect : MonoBehaviour
{
    private static float[] upGearValue      = { 5,  30, 60, 85, 120, 150, 200, 300};
    private static float[] downGearValue    = { 1,  25, 50, 75,  90, 130, 170, 250};

    /// <summary>
    /// Only the first six thresholds of each table are read, so currentGearNum ranges from -1 to 6.
    /// </summary>
    private static int     gearValueCount   = 6;
    private Rigidbody m_rigidbody;

    [HideInInspector]
    public float speedKMP;

    private float lastSpeedKMP = -1f;

    [HideInInspector]
    public int    currentGearNum;

    public  float intervalDetectTime = 0.3f;
    private float time;
    void Awake()
    {
        m_rigidbody = gameObject.GetComponent<Rigidbody>();
        GameControl.RegisterOnPauseListener(OnGamePause);
        GameControl.RegisterOnResumeListener(OnGameResume);
    }
    void OnDestroy()
    {
        GameControl.UnRegisterOnPauseListener(OnGamePause);
        GameControl.UnRegisterOnResumeListener(OnGameResume);
    }

    void OnGamePause()
    {
        enabled = false;
    }
    void OnGameResume()
    {
        enabled = true;
    }
	void Update ()
    {
        speedKMP = m_rigidbody.velocity.magnitude * 3.6f;
        time = time + Time.deltaTime;
        if (time > intervalDetectTime)
        {
            setCarGear();
            time = 0f;
            return;
        }
	}
    private void setCarGear()
    {
        float forwardSpeed = Vector3.Dot(m_rigidbody.velocity, transform.forward);
        int gearIndex = 0;
        if (forwardSpeed > 0f)
        {
            // lastSpeedKMP starts at -1, so the first check always uses the upshift table; later,
            // any rise in speed uses it too.
            if (lastSpeedKMP < speedKMP)
            {
                gearIndex = Mathf.Clamp(currentGearNum - 1, 0, gearValueCount);
                // Counting begins one gear below the current one, so a check can drop at most one
                // gear but rise several: gear 2 at 65 km/h starts at index 1, passes 30 and 60,
                // stops at 85, and gives 3.
                for (int k = Mathf.Clamp(currentGearNum - 1, 0, gearValueCount); k < gearValueCount; k++)
                {
                    if (speedKMP < upGearValue[k])
                    {
                        break;
                    }
                    gearIndex++;
                }
            }
            else
            {
                // Slowing uses lower thresholds and starts two below, so a check can drop up to
                // two gears; zero or backward speed reports -1.
                gearIndex = Mathf.Clamp(currentGearNum - 2, 0, gearValueCount);
                for (int j = Mathf.Clamp(currentGearNum - 2, 0, gearValueCount); j < gearValueCount; j++)
                {
                    if (speedKMP < downGearValue[j])
                    {
                        break;
                    }
                    gearIndex++;
                }
            }
        }
        else
        {
            gearIndex = -1;
        }
        currentGearNum  = gearIndex;
        lastSpeedKMP    = speedKMP;
    }
}
