/*
 * Each physics step clears linear velocity and sets angular velocity along the object's own up
 * axis.
 */
using UnityEngine;

public class RotateSelfVelocity : MonoBehaviour {
    public float speed = 10f;

    void FixedUpdate()
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = this.transform.up * speed * Time.deltaTime;
    }
}
