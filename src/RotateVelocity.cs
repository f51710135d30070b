/*
 * Spins the rigidbody about world up, clearing linear motion and forcing x and z rotation to zero
 * each physics step.
 */
using UnityEngine;

public class RotateVelocity : MonoBehaviour
{
    public float speed = 10f;

    void FixedUpdate()
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.up * speed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));
    }

}
