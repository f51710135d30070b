/*
 * Copies a UIButton's default colour onto its hover, pressed and disabled colours at Awake, so the
 * button's tint stays the same in those states.
 */
using UnityEngine;

public class KeepButtonColor : MonoBehaviour 
{
	void Awake ()
	{
		UIButton btn = this.gameObject.GetComponent<UIButton>();
		if (null != btn)
		{
			btn.hover 		= btn.defaultColor;
			btn.pressed 	= btn.defaultColor;
			btn.disabledColor = btn.defaultColor;
		}
	}
	
}
