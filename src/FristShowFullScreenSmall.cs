/*
 * If the static flag is false, waits until the end of the frame and then sets the flag to false.
 * The coroutine is started by its string name.
 */
using UnityEngine;
using System.Collections;

public class FristShowFullScreenSmall : MonoBehaviour
{
    public static bool IsShowFullScreenSmall = false;

    void Start()
    {
       if (!IsShowFullScreenSmall)
       {       
           StartCoroutine("StartOfEnd");
       }
    }
    IEnumerator StartOfEnd()
    {
        yield return new WaitForEndOfFrame();
        IsShowFullScreenSmall = false;

    }
}
