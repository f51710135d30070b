/*
 * Stretches only the x scale by the screen ratio divided by 1.6666666f. For example, 1920x1080
 * gives about 1.0667 and 1024x768 gives 0.8.
 */
using UnityEngine;

public class UIAdapterScreen : MonoBehaviour 
{	
	public void Awake ()
	{
		float tempRatio = ((float)Screen.width) / ((float)Screen.height);
		float giveUpRatio = 1.6666666f;

		Vector3 _curScale = this.transform.localScale;

		this.transform.localScale = new Vector3(tempRatio / giveUpRatio * _curScale.x, _curScale.y, _curScale.z);
	}

}
