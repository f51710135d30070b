/*
 * Turns a touch drag into a knob offset and two axis outputs, then springs the knob back home
 * after release. An accepted press builds a drag plane through the hit point. setPos projects each
 * touch onto that plane, moves the target, clamps its local offset to ClampRadius and writes
 * joyStickPosX/Y in the range -1 to 1. The SpringPositionUpdate coroutine starts on enable and on
 * release and is stopped on every accepted press, so it does not run while the knob is held.
 * LateUpdate applies and dampens leftover momentum when the stick is not pressed.
 */
using UnityEngine;
using System.Collections;
[AddComponentMenu("NGUI/Interaction/JoyStick")]

public class UIJoyStick : MonoBehaviour {
	/// <summary>
	/// OnlyX and OnlyY hold the other axis output at 0, while Normal clamps the two-dimensional
	/// offset to a circle.
	/// </summary>
	public enum AxisType{
		OnlyX,
		OnlyY,
		Normal
	}
	public AxisType currentAxis = AxisType.Normal;
	
	/// <summary>
	/// This is the radius, in the target's local space, of the circle the knob is kept inside. It
	/// is read only once, in Awake.
	/// </summary>
	public float ClampRadius = 100f;
	
	/// <summary>
	/// Each output is the local offset divided by ClampRadius. For example, offset (60, 80) with
	/// radius 100 gives 0.6 and 0.8.
	/// </summary>
	public float joyStickPosX;
	public float joyStickPosY;

	/// <summary>
	/// The object that we'll be moving.
	/// </summary>
	public Transform target;
	
	public float strength = 10f;

	Vector3 scale = Vector3.one;

	Plane mPlane;
	Vector3 mLastPos;
	UIPanel mPanel;
	Vector3 mMomentum = Vector3.zero;
	[HideInInspector]
	public bool mPressed = false;
	float mScroll = 0f;
	Bounds mBounds;
	/// <summary>
	/// Nothing in this class assigns this value, so the spring always returns the knob to the local
	/// origin.
	/// </summary>
	Vector3 targetPosition = Vector3.zero ;
	float delta = 0.0f;
	/// <summary>
	/// It is computed only while it is still zero, so later springs reuse the value from the first
	/// one.
	/// </summary>
	float mThreshold;
	float posDivision;

	void Awake()
	{
		// The reciprocal is cached so the outputs are a multiply. A ClampRadius of 0 makes it
		// infinite.
		posDivision = 1f/ClampRadius;
	}

	/// <summary>
	/// Find the panel responsible for handling the input.
	/// </summary>
	
	void FindPanel ()
	{
		mPanel = (target != null) ? UIPanel.Find(target.transform, false) : null;
	}
	
	void OnEnable()
	{
		// Starting the spring here means a freshly enabled stick first springs home, unless a
		// press stops the spring.
		StartCoroutine("SpringPositionUpdate");
	}
	/// <summary>
	/// Begin the dragging operation.
	/// </summary>

	public void OnPress (bool pressed)
	{
		// A press on a disabled or inactive stick, or one with no target, is ignored and leaves
		// mPressed and the coroutine untouched.
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			mPressed = pressed;
			// Only one spring runs at a time, and none while the stick is held.
			StopCoroutine("SpringPositionUpdate");

			if (pressed)
			{
				mMomentum = Vector3.zero;
				mScroll = 0f;

				// Disable the spring movement
				SpringPosition sp = target.GetComponent<SpringPosition>();
				if (sp != null) sp.enabled = false;

				mLastPos = UICamera.lastHit.point;

				Transform trans = UICamera.currentCamera.transform;
				// The plane faces along the panel's back axis, or the camera's when no panel has
				// been found yet. This keeps later touches at the depth of the first hit.
				mPlane = new Plane((mPanel != null ? mPanel.cachedTransform.rotation : trans.rotation) * Vector3.back, mLastPos);
				// Applying the press point at once makes the knob jump to the finger instead of
				// waiting for the first drag.
				setPos();
			}
			if(!pressed)
				StartCoroutine("SpringPositionUpdate");
		}
	}

	void setPos(){
		// With BasedOnDelta, NGUI reports a click only if the touch barely moved, so dragging the
		// stick does not also click it.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		
		Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
		float dist = 0f;

		if (mPlane.Raycast(ray, out dist))
		{
			Vector3 currentPos = ray.GetPoint(dist);
			mLastPos = currentPos;
			// Adjust the position
			
			if(currentAxis == AxisType.Normal){
				target.position = currentPos;

//转换为本地坐标进行固定
#region 固定     //以与此对象最近的祖先对象为参照进行固定
				target.transform.localPosition = new Vector3 (Vector3.ClampMagnitude (target.transform.localPosition, ClampRadius).x,Vector3.ClampMagnitude (target.transform.localPosition, ClampRadius).y,0);
				joyStickPosX = target.transform.localPosition.x * posDivision;
				joyStickPosY = target.transform.localPosition.y * posDivision;
#endregion
			}else if(currentAxis == AxisType.OnlyX){

				target.position = new Vector3(currentPos.x,target.position.y,target.position.z);

//转换为本地坐标进行固定
#region 固定     //以与此对象最近的祖先对象为参照进行固定
				target.transform.localPosition =  new Vector3(Vector3.ClampMagnitude (target.transform.localPosition, ClampRadius).x,target.localPosition.y,0);
				joyStickPosX = target.transform.localPosition.x * posDivision;
				joyStickPosY = 0f;
#endregion
			}else if(currentAxis == AxisType.OnlyY){
				
				target.position = new Vector3(target.position.x,currentPos.y,target.position.z);

//转换为本地坐标进行固定
#region 固定     //以与此对象最近的祖先对象为参照进行固定
				target.transform.localPosition = new Vector3 (target.localPosition.x,Vector3.ClampMagnitude (target.transform.localPosition, ClampRadius).y,0);
				joyStickPosX = 0f;
				joyStickPosY = target.transform.localPosition.y * posDivision;
#endregion
			}
		}
	}
	/// <summary>
	/// Drag the object along the plane.
	/// </summary>
	
	void OnDrag (Vector2 delta){
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			setPos();
		}
	}


	/// <summary>
	/// This snaps the knob home and zeroes the outputs at once, without the spring.
	/// </summary>
	public void resetPos(){
		joyStickPosX = 0f;
		joyStickPosY = 0f;
		target.transform.localPosition = Vector3.zero;
	}
	/// <summary>
	/// Apply the dragging momentum.
	/// </summary>
	
	void LateUpdate ()
	{
		this.delta = Time.deltaTime;
		
		// Apply momentum
		if(target == null)
			return;
		if (mPressed)
		{
			// Disable the spring movement
			SpringPosition sp = target.GetComponent<SpringPosition>();
			if (sp != null) sp.enabled = false;
			mScroll = 0f;
		}
		else{
			mMomentum += scale * (-mScroll * 0.05f);
			
			mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, this.delta);
			
			if (mMomentum.magnitude > 0.0001f)
			{
				if (mPanel == null)
					FindPanel();

				if (mPanel != null)
				{
					// Apply momentum
					target.position += NGUIMath.SpringDampen(ref mMomentum, 9f, this.delta);
					return;
				}
			}
			else
			{
				mScroll = 0f;
			}
		}
		
		// Dampen the momentum
		NGUIMath.SpringDampen(ref mMomentum, 9f, this.delta);
	}

	/// <summary>
	/// Spring the object to the specified final position.
	/// </summary>

	
	IEnumerator SpringPositionUpdate ()
	{
		while (true){
			this.delta = Time.deltaTime;

				// Remaining movement towards the target is spring-like
				if (mThreshold == 0f) mThreshold = (targetPosition - target.localPosition).magnitude * 0.001f;
				target.localPosition = NGUIMath.SpringLerp(target.localPosition, targetPosition, strength, this.delta);


				if(currentAxis == AxisType.Normal){
					
				
					joyStickPosX = target.transform.localPosition.x * posDivision;
					joyStickPosY = target.transform.localPosition.y* posDivision;
				}else if(currentAxis == AxisType.OnlyX){
					joyStickPosX = target.transform.localPosition.x * posDivision;
					joyStickPosY = 0f;
				}else if(currentAxis == AxisType.OnlyY){
					joyStickPosX = 0f;
					joyStickPosY = target.transform.localPosition.y* posDivision;
			}
				

			// Once within the threshold, the knob snaps exactly home, the outputs go to 0 and the
			// coroutine ends. Otherwise it waits one frame and repeats.
			if (mThreshold >= (targetPosition - target.localPosition).magnitude)
			{
				target.localPosition = targetPosition;
				joyStickPosX = 0f;
				joyStickPosY = 0f;
				break;
			}

			yield return 0;
		}	
	}}
