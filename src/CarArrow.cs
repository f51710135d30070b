/*
 * Keeps a direction arrow floating above this object and turned toward a target point on the
 * ground plane. SetTargetPosition creates the arrow once and enables updates, Hide and Show toggle
 * it, and Close destroys it.
 */
using UnityEngine;

public class CarArrow : MonoBehaviour 
{
	public 	Vector3			targetPosition;
	public float 			maxDistance = 500.0f;
	public float 			minDistance = 10.0f;

	private Transform	arrow;

	public void SetTargetPosition(Vector3 _targetPosition)
	{
		targetPosition = _targetPosition;
		
		if(null == arrow)
		{
			// The arrow is created only once; CloseDirArrow destroys it, so the next call here
			// builds a new one.
			GameObject tempObj = Instantiate(SingletonDontDestroy<CarCommonSetting>.Instance.carDirArrow)as GameObject;
			arrow = tempObj.transform;
			arrow.SetParent(transform, false);
		}
		
		enabled = true;
	}
	
	public void CloseDirArrow()
	{
		enabled = false;
		if(arrow)
		{
			Destroy(arrow.gameObject);
		}
	}

	public void HideDirArrow()
	{
		enabled = false;
		if(arrow)
		{
			arrow.gameObject.SetActive(false);
		}
	}

	public void ShowDirArrow()
	{
		// Updates run only while there is an arrow: none before SetTargetPosition or after CloseDirArrow.
		enabled = null != arrow;
		if(arrow)
		{
			arrow.gameObject.SetActive(true);
		}
	}

	void Update () 
	{
		arrow.position = 2.1f * (Vector3.up) + transform.position;
		
		// Height is dropped so the arrow only turns about the vertical axis toward the target.
		Vector3 flatTarget = new Vector3(targetPosition.x, 0, targetPosition.z);
		Vector3 flatSelf = new Vector3(transform.position.x, 0, transform.position.z);
		arrow.forward = (flatTarget - flatSelf).normalized;

		// Tilt grows with local yaw: at 0 degrees it is (2, 0); at 180, sin 90° = 1 gives x 17 and
		// z 45.
		float xRot = 2 + Mathf.Sin(0.5f * arrow.localEulerAngles.y * Mathf.Deg2Rad) * 15.0f;
		float zRot = Mathf.Sin(0.5f * arrow.localEulerAngles.y * Mathf.Deg2Rad) * 45.0f;
		arrow.eulerAngles = new Vector3(xRot, arrow.eulerAngles.y, zRot);
	}
}
