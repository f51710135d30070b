/*
 * Rotates a button from fromEulerAngles to toEulerAngles while it is pressed and back on release.
 * Update does the animation and runs only while one is in progress, because the component disables
 * itself when done.
 */
using UnityEngine;

public class ButtonEffectAngle : UIButtonEffect 
{
	public float durationTime = 0.5f;
		
	public UISprite mSprite;		
	
	public Vector3 fromEulerAngles;
	public Vector3 toEulerAngles;
	
	/// <summary>
	/// Progress from 0 to 1 of the current animation. It starts at 1 so nothing moves before the
	/// first press.
	/// </summary>
	private float time = 1f;
	
	private bool statePress;
	private bool isRunning;
		
	// Awake ()
	// Awake is called when the script instance is being loaded.
	// initialize
	void Awake ()
	{	
		// Without a UISprite the component disables itself, and OnPressEvent then returns early.
		if (null == mSprite) 
		{			
			mSprite = this.gameObject.GetComponent<UISprite>();			
			if (null == mSprite) 
			{				
				this.enabled = false;
			}
		}
	}
		
	protected override void OnPressEvent (bool onPress)
	{
		base.OnPressEvent(onPress);
		
		if (null == mSprite) 
		{
			return ;
		}
		
		statePress = onPress;
		
		isRunning = true;
		this.enabled = true;
		if (statePress)
		{
			// Progress is derived from the current z angle: it is 0 when z equals fromEulerAngles.z
			// and 1 when it equals toEulerAngles.z, clamped to that range. Release counts the other way.
			time = Mathf.InverseLerp(fromEulerAngles.z, toEulerAngles.z, this.transform.localEulerAngles.z);
		}
		else
		{
			time = Mathf.InverseLerp(toEulerAngles.z, fromEulerAngles.z, this.transform.localEulerAngles.z);
		}
	}
	//=================================
	/**
	 * Update
	 ***/
	void Update () 
	{
		if (isRunning)
		{
			// Progress advances by deltaTime/durationTime each frame. With 0.5 s at 60 fps that is
			// about 0.033 per frame, or roughly 30 frames.
			time += Time.deltaTime * (1/durationTime);
			
					
			
			if (time < 1f)
			{
	  			if (statePress)
				{
					this.transform.localEulerAngles = Vector3.Lerp(fromEulerAngles, toEulerAngles, time);
				}
				else
				{
					this.transform.localEulerAngles = Vector3.Lerp(toEulerAngles, fromEulerAngles , time);
				}
			}
			else
			{
				// At the end the rotation snaps exactly to the target, and the component disables
				// itself until the next press enables it again.
				if (statePress)
				{
					this.transform.localEulerAngles = toEulerAngles;
				}
				else
				{
					this.transform.localEulerAngles = fromEulerAngles;
				}
				
				isRunning = false;
				this.enabled = false;
			}
		}
		
	}

}
