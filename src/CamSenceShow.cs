/*
 * Moves the camera once from fromPosition to toPosition over durationTime seconds; time is never
 * reset, so it plays only once per component instance.
 */
using UnityEngine;

public class CamSenceShow : MonoBehaviour
{
    public Vector3 fromPosition;
    public Vector3 toPosition;
    public float durationTime = 1.0f;
    private float time;

    void LateUpdate()
    {
        time += Time.deltaTime * (1.0f / durationTime);
        if (time < 1.0f)
        {
            // Writing stops once time reaches 1, so the camera stays at the last blended point, a
            // frame short of toPosition.
            transform.position = Vector3.Lerp(fromPosition,toPosition,time);
        }
    }
}
