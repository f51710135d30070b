/*
 * Resizes a UISprite's width and height between fromShape and toShape by linear interpolation:
 * toward toShape on press, back on release. A single coroutine does the work, and its progress is
 * resumed from the sprite's current height.
 */
using UnityEngine;
using System.Collections;

public class ButtonEffectShape : UIButtonEffect 
{
	public float durationTime = 0.5f;

	public UISprite mSprite;
	
	public Vector2 fromShape;
	public Vector2 toShape;

	private float timeSpeed;
	private float time = 1;
	
	private bool isRunning;

	private bool isPositive = true;
		
	// Awake ()
	// Awake is called when the script instance is being loaded.
	// initialize
	void Awake ()
	{	
		if (null == mSprite) 
		{			
			mSprite = this.gameObject.GetComponent<UISprite>();			
			if (null == mSprite) 
			{				
				this.enabled = false;
			}
		}

		// Computed once at Awake; a 0.5 s duration gives 2 progress units per second.
		timeSpeed = 1 / durationTime;
	}

	protected override void OnPressEvent (bool onPress)
	{
		if (onPress)
		{
			isPositive = true;

			// Progress comes from the height alone. For example, from (100,40) to (120,50) with a
			// height of 45 gives 0.5.
			time = Mathf.InverseLerp(fromShape.y, toShape.y, mSprite.height);
		}
		else 
		{
			isPositive = false;
			time = Mathf.InverseLerp(toShape.y, fromShape.y, mSprite.height);
		}
		
		if (!isRunning)
		{
			StartCoroutine(EffectScale());
		}
	}
	
	IEnumerator EffectScale ()
	{
		Vector2 tempShape = Vector3.zero;

		isRunning = true;

		while (time <= 1)
		{
			time += Time.deltaTime * timeSpeed;
			
			if (isPositive)
			{
				tempShape = Vector2.Lerp(fromShape, toShape, time);
			}
			else
			{
				tempShape = Vector2.Lerp(toShape, fromShape , time);
			}

			// The casts truncate, so 44.9 becomes 44. Vector2.Lerp clamps t, so the final pass
			// lands exactly on the target size.
			mSprite.width = (int)tempShape.x;
			mSprite.height = (int)tempShape.y;

			
			yield return new WaitForSeconds(0);
		}
		
		isRunning = false;
	}
}
