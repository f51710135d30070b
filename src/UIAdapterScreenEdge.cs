/*
 * Stretches x by the screen ratio over 1.6666666f, while y shrinks by the same at-most-1 factor
 * that UIAdapterAnchor uses.
 */
using UnityEngine;

public class UIAdapterScreenEdge : MonoBehaviour 
{	
	public void Awake ()
	{
		float tempRatio = ((float)Screen.width) / ((float)Screen.height);
		float giveUpRatio = 1.6666666f;

		Vector3 _curScale = this.transform.localScale;

		// For 1920x1080, x is multiplied by about 1.0667 and y by 0.9375.
		float percent = giveUpRatio < tempRatio ? giveUpRatio / tempRatio : tempRatio / giveUpRatio;

		this.transform.localScale = new Vector3(tempRatio / giveUpRatio * _curScale.x, 
		                                        percent * _curScale.y, 
												_curScale.z);
	}

}
