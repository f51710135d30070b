/*
 * Base for button press effects: it receives NGUI's OnClick and OnPress messages and forwards them
 * to virtual hooks that subclasses override.
 */
using UnityEngine;

public class UIButtonEffect : MonoBehaviour 
{
	/// <summary>
	/// The default curve maps 0 to 0 and 1 to 1 with slope 1 at both ends, which makes it a
	/// straight line.
	/// </summary>
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	
	void OnClick ()
	{
		OnClickEvent();
	}
	
	void OnPress (bool onPress)
	{
		OnPressEvent(onPress);
	}
	
	protected virtual void OnClickEvent()
	{
		
	}
	
	protected virtual void OnPressEvent(bool onPress)
	{

	}
}
