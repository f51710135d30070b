/*
 * Moves the object along its forward axis at speed units per second and turns it around every
 * durationTime seconds; for example, 100 and 20 give 2000-unit legs.
 */
using UnityEngine;

public class BoatMove : MonoBehaviour
{
	public float speed = 100;
	public float durationTime = 20f;
	private float time;

	private void Update ()
	{
		transform.Translate (transform.forward * speed * Time.deltaTime, Space.World);
		time += Time.deltaTime;
		if (time > durationTime) {
			transform.forward = -transform.forward;
			time = 0;
		}
	}
}
