/*
 * Collects every CrashDetect under this object and has each one record its colliders and start
 * pose. GetCrashDetects must run first, because AssignmenCrashDetects reads the array it fills.
 */
using UnityEngine;

public class CrashDetectControl : MonoBehaviour {

    private CrashDetect[] list_CrashDetects;

    public void GetCrashDetects()
    {
        this.list_CrashDetects = this.gameObject.GetComponentsInChildren<CrashDetect>();
    }
    public void ClearCrashDetects()
    {
        this.list_CrashDetects = null;
    }

    public void AssignmenCrashDetects()
    {
        for (int i = 0, list_CrashDetectsAmount = this.list_CrashDetects.Length; i < list_CrashDetectsAmount; i++)
        {
            this.list_CrashDetects[i].Assignmen();
        }
    }

}
