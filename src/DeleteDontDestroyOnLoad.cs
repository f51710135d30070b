/*
 * On start, destroys a leftover CarControl object and the CarCommonSetting and _DayNightControl
 * singleton objects, whichever of them exist.
 */
using UnityEngine;

public class DeleteDontDestroyOnLoad : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // FindObjectOfType returns a single object, so only that one CarControl is removed.
        CarControl car = FindObjectOfType(typeof(CarControl)) as CarControl;
        if (null != car)
        {
            Destroy(car.gameObject);
        }
        if (null != SingletonDontDestroy<CarCommonSetting>.Instance)
        {
            Destroy(SingletonDontDestroy<CarCommonSetting>.Instance.gameObject);
        }
        if (null != SingletonDontDestroy<_DayNightControl>.Instance)//场景控制相关全局设置
        {
            Destroy(SingletonDontDestroy<_DayNightControl>.Instance.gameObject);
        }
    }

}
