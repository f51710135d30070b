/*
 * Spectator camera that eases toward a placed watch point and its rotation each late update; it
 * does nothing while watchPosition is unset.
 */
using UnityEngine;

public class CamWatchScene : MonoBehaviour
{
    public Transform watchPosition;
    public float followSpeed = 0.2f;

    public void Init()
    {
    }

    void LateUpdate()
    {
        if (watchPosition)
        {
            // The factor Time.deltaTime * followSpeed moves a fixed fraction of the gap each
            // frame. At 60 frames per second and 0.2, that is about 0.33% of the remaining gap, so
            // the approach is slow and never quite arrives.
            transform.position = Vector3.Slerp(transform.position, watchPosition.position,Time.deltaTime * followSpeed);
            transform.rotation = Quaternion.Slerp(transform.rotation, watchPosition.rotation, Time.deltaTime * followSpeed);
        }
    }
}
