/*
 * Generic per-type singleton base for car input components: the first instance to run Awake
 * becomes Instance, later ones only cache CarControl and CarSetting, and the slot is cleared when
 * that instance is destroyed, so Instance returns null when none is live.
 */
using UnityEngine;

public abstract class CarExtremeInput<T> : MonoBehaviour where T : CarExtremeInput<T>
{

    private static CarExtremeInput<T> _instance = null;
    protected CarControl m_carControl;
    protected CarSetting m_carSetting;
    protected CarExtremeInput() {}
    public static T Instance
    {
        get
        {
            if (object.ReferenceEquals(_instance, null))
            {
                return null as T;
            }
            return (T)_instance;
        }
    }
    protected virtual void Awake()
    {
        m_carControl = transform.GetComponent<CarControl>();
        m_carSetting = gameObject.GetComponent<CarSetting>();
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            return;
        }
    }
    protected virtual void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }
}
