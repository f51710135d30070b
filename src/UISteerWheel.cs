/*
 * Lets the user turn an NGUI wheel by dragging round its screen center, limited to plus or minus
 * MaxSteerAngle, and reports the turn as steerWheelX in -1..1. OnPress records where the touch
 * starts. OnDrag rotates the wheel by the angle swept since the last touch point. On release a
 * coroutine springs the wheel back to zero at resetSpeed degrees per second.
 */
using UnityEngine;
using System.Collections;

public class UISteerWheel : MonoBehaviour 
{
	private Plane mPlane;

	public float steerWheelX;

	public float MaxSteerAngle = 120;		
	public float resetSpeed = 100;
	private bool m_Press = false;
	private float m_RoundValue = 0;

	private Vector2 originPosition= Vector2.zero;
	private Vector2 lastPositon = Vector2.zero;
	private Vector2 currentPos;
	private Vector2 lastDir;
	private Vector2 currentDir;
	private Vector3 cross;
	private float deltaAngle;

	// Use this for initialization
	void Start () 
	{
		Camera cam = gameObject.GetComponentInParent<Camera>();		
		// The screen center is taken once; later moves of the wheel are not picked up.
		originPosition = cam.WorldToScreenPoint(transform.position);
	}
	void OnPress (bool onPress)
	{
		m_Press = onPress;
		if(m_Press)
		{
			lastPositon = UICamera.currentTouch.pos;
		}
		else 
		{
			StartCoroutine("SpringEulerAnglesUpdate");
		}
	}
	
	private void SetEulerAngles()
	{
		currentPos = UICamera.currentTouch.pos;
		lastDir = lastPositon - originPosition;
		currentDir = currentPos - originPosition;

		// A positive Z in the cross product means the drag turned counter-clockwise on screen, a
		// negative one clockwise; Angle gives how far.
		cross = Vector3.Cross(lastDir, currentDir);
		deltaAngle = Vector3.Angle(lastDir, currentDir);

		if(cross.z > 0)
		{
			if (m_RoundValue <= MaxSteerAngle)
			{						
				// The step is clamped so the total stops at the limit, e.g. at 110 with a limit of
				// 120, a 15 degree drag adds only 10.
				deltaAngle = m_RoundValue + deltaAngle > MaxSteerAngle ? MaxSteerAngle - m_RoundValue: deltaAngle;		
				m_RoundValue += deltaAngle;
				transform.Rotate(new Vector3(0,0,deltaAngle));			
			}
		}
		if(cross.z < 0)
		{
			if (m_RoundValue >= -MaxSteerAngle)
			{
				// Mirrored clamp: at -110 a 15 degree drag subtracts only 10.
				deltaAngle = m_RoundValue - deltaAngle < -MaxSteerAngle ? MaxSteerAngle + m_RoundValue: deltaAngle;
				m_RoundValue -=deltaAngle;
				transform.Rotate(new Vector3(0,0,-deltaAngle));
			}
		}
		lastPositon = currentPos;
		// Within 5 degrees of center the output is 0; otherwise 60 of 120 gives 0.5.
		steerWheelX = Mathf.Abs(m_RoundValue) < 5 ? 0 : m_RoundValue / MaxSteerAngle;
	}
	
	void OnDrag(Vector2 delta)
	{
		if( NGUITools.GetActive(gameObject) && enabled)
			SetEulerAngles();
	}
	
	IEnumerator SpringEulerAnglesUpdate()
	{
		while (true)
		{		
			if(m_RoundValue >= 0)
			{
				m_RoundValue -= resetSpeed * Time.deltaTime;
				if(m_RoundValue < 0)
				{
					m_RoundValue = 0;
				}
				transform.rotation = Quaternion.Euler(new Vector3(0,0,m_RoundValue));
			}
			else 
			{
				m_RoundValue += resetSpeed * Time.deltaTime;
				if(m_RoundValue > 0)
				{
					m_RoundValue = 0;
				}
				transform.rotation = Quaternion.Euler(new Vector3(0,0,m_RoundValue));				
			}	

			//控制值度
			steerWheelX = Mathf.Abs(m_RoundValue) < 5 ? 0 : m_RoundValue / MaxSteerAngle;
			
			// A new press stops the spring so dragging takes over, and reaching exactly 0 ends it
			// too.
			if(m_Press || m_RoundValue == 0)
			{
				break;
			}
			
			yield return 0;
		}
	}
}
