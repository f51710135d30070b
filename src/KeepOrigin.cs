/*
 * Eases the object back toward the local position and rotation it had at Start. Each physics step
 * it covers a speed times delta-time fraction of the remaining gap, so displacements made
 * elsewhere fade out instead of snapping back.
 */
using UnityEngine;

public class KeepOrigin : MonoBehaviour {

	private Vector3 originPosition;

	private Quaternion originRotation;

	public float speed = 10;

	// Use this for initialization
	void Start () {

		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
	}

	void FixedUpdate()
	{

		transform.localPosition = Vector3.Lerp(transform.localPosition , this.originPosition, speed * Time.deltaTime);

		transform.localRotation = Quaternion.Slerp(transform.localRotation , this.originRotation, speed * Time.deltaTime);

	}
}
