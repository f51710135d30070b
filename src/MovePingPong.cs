/*
 * Drives a rigidbody back and forth along its own right axis, setting its velocity every physics
 * step and reversing direction when a phase counter passes 1.
 */
using UnityEngine;


public class MovePingPong : MonoBehaviour {

	public float speed = 2;

	public float durationTime = 5;

	private Vector3 fromPosition;

	private Vector3 toPosition;

	private float time;

	private bool isPositive = true;

	private Vector3 originEulerAngles;

	// Use this for initialization
	void Start () {

		originEulerAngles = transform.eulerAngles;

		// Endpoints are 6% and 92% of speed times durationTime along the right axis. For example,
		// speed 2 and duration 5 put them 0.6 and 9.2 units out. At the end of each leg the object
		// is snapped to an endpoint.
		fromPosition = transform.position + transform.right * speed * durationTime * 0.06f;
		toPosition = transform.position + transform.right * speed * durationTime * 0.92f;
	}
	
	// Update is called once per frame
	void FixedUpdate () {


		if(isPositive){ 

			rigidbody.velocity = speed * transform.right;
			
			if(time > 1){
				time = 0;
				isPositive = false;
				transform.position = toPosition;
			}
		}else{

			rigidbody.velocity = - speed * transform.right;
			
			if(time > 1){
				time = 0;
				isPositive = true;
				transform.position = fromPosition;
			}
		}

		// time reaches 1 after about durationTime seconds. Rotation and spin are reset every step
		// so collisions cannot turn the object.
		time += Time.deltaTime * (1 / durationTime);


		transform.eulerAngles = originEulerAngles;

		//原点移除旋转
		rigidbody.angularVelocity = Vector3.zero;
	}
}
