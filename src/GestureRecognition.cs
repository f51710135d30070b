/*
 * Tracks one finger drag at a time and publishes its per-frame movement in deltaMove and whether
 * it counts as a move in isMove, for other scripts to read. On Android, Update follows a single
 * touch. With two or more touches it follows whichever of touch 0 or touch 1 began outside every
 * excluded rectangle, and drops it once it strays into one. On other platforms the left mouse
 * button stands in for the finger. Excluded rectangles are given as fractions of the screen size.
 */
using UnityEngine;

//手势识别，目的是判断玩家向哪个方向滑动
public class GestureRecognition : MonoBehaviour
{

	private Touch touch0;
	private Touch touch1;
	private Touch currentTouch;	
	
	public Vector2 deltaMove;
	public bool isMove = false;

	private Vector2 touch0Pos;

	/// <summary>
	/// exceptRegionMin and exceptRegionMax are paired by index, and exceptRegionMax needs at least
	/// as many entries. For example, min (0,0) and max (0.2,0.3) on a 1280x720 screen exclude x in
	/// (0,256) and y in (0,216).
	/// </summary>
	public Vector2[] exceptRegionMin;
	public Vector2[] exceptRegionMax;

	// 当一点被按下
	private bool isInActiveState;
	private bool isFirstTouch;
	private bool isSecondTouch;
	private int fingerId;

	// 判断位置是否超出非法范围
	private bool isInWantedRegion(Vector2 touchPos)
	{
		Debug.Log (touchPos);

		for (int index = 0; index < exceptRegionMin.Length; ++index)
		{
			if (touchPos.x > exceptRegionMin[index].x * Screen.width 
		    	&& touchPos.x < exceptRegionMax[index].x * Screen.width
		    	&& touchPos.y > exceptRegionMin[index].y * Screen.height
		    	&& touchPos.y < exceptRegionMax[index].y * Screen.height)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Per-touch variant of the tracking below: it activates on a Began or Moved touch outside the
	/// excluded rectangles, copies deltaPosition while active, and clears everything when the touch
	/// ends or is cancelled.
	/// </summary>
	private void touchBehaviour(Touch touch)
	{
		if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
		{
			Vector2 touchPos = touch.position;
			if (isInWantedRegion(touchPos))
			{
				isInActiveState = true;
				fingerId = touch.fingerId;
			}
		}

		if (isInActiveState)
		{
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				deltaMove = touch.deltaPosition;

				// The threshold is on the squared length: delta (2,1) gives 5 and is not a move,
				// while (2,2) gives 8 and is. Once set, isMove stays true until the touch ends.
				if (deltaMove.sqrMagnitude > 5f)
				{
					isMove = true;
				}
			}
			
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				isMove = false;
				isInActiveState = false;
				deltaMove = Vector2.zero;
				fingerId = -1;
			}
		}	
		else 
		{
			deltaMove = Vector2.zero;
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				// 当只点了一次的情况
				if (Input.touchCount == 1)
				{
					touch0 = Input.GetTouch(0);
					currentTouch = touch0;
					
					// A single touch activates only if it begins outside the excluded rectangles;
					// a finger that began inside one stays inactive even after sliding out.
					if (touch0.phase == TouchPhase.Began && isInWantedRegion(touch0.position))
					{
						isInActiveState = true;
						currentTouch = touch0;
					}
					
					if (isInActiveState)
					{
						currentTouch = touch0;
						
						// Tracking stops as soon as the finger enters an excluded rectangle, but
						// the phase handling below still runs this frame for currentTouch.
						if (!isInWantedRegion(touch0.position))
						{
							isInActiveState = false;
						}
					}
					else
					{
						isMove = false;
						deltaMove = Vector2.zero;
						return ;
					}

				} 
				else
				if (Input.touchCount > 1)  
				{
					// 当点了两次的情况

					touch0 = Input.GetTouch(0);
					touch1 = Input.GetTouch(1);

					currentTouch = touch0;				

				
					// If both touches begin in the same frame, touch 0 wins. The flags remember
					// which index to follow in later frames.
					if (touch0.phase == TouchPhase.Began && isInWantedRegion(touch0.position))
					{
						isFirstTouch = true;
						isSecondTouch = false;
						isInActiveState = true;
						currentTouch = touch0;
					}
					else
					if (touch1.phase == TouchPhase.Began && isInWantedRegion(touch1.position))
					{
						isFirstTouch = false;
						isSecondTouch = true;
						isInActiveState = true;
						currentTouch = touch1;
					}

					if (isInActiveState)
					{
						
						if (isFirstTouch)
						{
							currentTouch = touch0;
						}
						else
						if (isSecondTouch)
						{
							currentTouch = touch1;
						}
						
						if (!isInWantedRegion(currentTouch.position))
						{
							isInActiveState = false;
						}
					}
					else
					{
						isFirstTouch = false;
						isSecondTouch = false;
						
						isMove = false;
						deltaMove = Vector2.zero;
						return ;
					}

					
			} // if (Input.touchCount > 1) 



				// This phase handling is shared by the one-touch and multi-touch branches. A
				// Stationary phase leaves deltaMove at its last value.
				if (currentTouch.phase == TouchPhase.Began)
				{
					touch0Pos = currentTouch.position;
				}
				else 
					if (currentTouch.phase == TouchPhase.Moved)
				{


					deltaMove = currentTouch.deltaPosition;
					
					if (deltaMove.sqrMagnitude > 5f)
					{
						isMove = true;
					}
			
			} else 
				if (currentTouch.phase == TouchPhase.Ended)
			{				
				isFirstTouch = false;
				isSecondTouch = false;
				
				isMove = false;
				deltaMove = Vector2.zero;
					
				isInActiveState = false;
			}
		

			} // if (Input.touchCount > 0)
			 else
			 {
				// With no touches, the state is reset only if a move had been flagged.
				if (isMove)
				{
					isFirstTouch = false;
					isSecondTouch = false;
						
					isMove = false;
					isInActiveState = false;
						
					deltaMove = Vector2.zero;
				}

			 }

		} // if (Application.platform == RuntimePlatform.Android)

		// Pc 部分
		else
		{
			// 当点击时
						
			if (Input.GetMouseButtonDown(0))
			{
				isMove = false;
				touch0Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			} else 
			if (Input.GetMouseButton(0))
			{
				// deltaMove is the mouse displacement since the previous frame, not since the
				// press. Its squared length must reach 0.01, i.e. about 0.1 pixel, to flag a move.
				deltaMove = new Vector2(Input.mousePosition.x - touch0Pos.x, Input.mousePosition.y - touch0Pos.y);
				touch0Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				
								
				if (deltaMove.sqrMagnitude >= 0.01f)
				{
					isMove = true;
				}
			} else 
			if (Input.GetMouseButtonUp(0))
			{
				isMove = false;
				deltaMove = Vector2.zero;
			}			


		}
	} // Update ()
	
} // class
