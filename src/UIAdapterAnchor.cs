/*
 * Shrinks the object's scale uniformly by how far the screen's width-to-height ratio is from
 * 1.6666666f, in either direction.
 */
using UnityEngine;

public class UIAdapterAnchor : MonoBehaviour 
{
        public void Awake ()
        {
                float tempRatio = ((float)Screen.width) / ((float)Screen.height);
                float giveUpRatio = 1.6666666f;

                Vector3 _curScale = this.transform.localScale;

                // The factor is never above 1. For example, 1920x1080 gives a ratio of 1.7778 and
                // a factor of 0.9375; 1024x768 gives 1.3333 and 0.8.
                float percent = giveUpRatio < tempRatio ? giveUpRatio / tempRatio : tempRatio / giveUpRatio;

                this.transform.localScale = new Vector3(percent * _curScale.x, percent * _curScale.y, percent * _curScale.z);
        }

}
