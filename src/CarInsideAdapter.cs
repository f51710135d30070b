/*
 * Shifts this object sideways by screen aspect ratio in Awake and moves its joint's connected
 * anchor to match.
 */
using UnityEngine;
public class CarInsideAdapter : MonoBehaviour 
{

    public ConfigurableJoint configurableJoint;
    public KeepOrigin keepOrigin;
    public float scaleLength = 0.5f;
    private Vector3 originPosition;

	void Awake () 
    {
		configurableJoint = gameObject.gameObject.GetComponent<ConfigurableJoint>();
        keepOrigin = gameObject.GetComponent<KeepOrigin>();
        float scale = 1.6666666f;
        float current = ((float)Screen.width / (float)Screen.height);
        originPosition = transform.localPosition;
        // A 16:9 screen gives (1.778 / 1.6667 − 1) · 0.5 ≈ 0.033 along local x; an aspect equal to
        // scale gives no shift.
        transform.localPosition = originPosition + new Vector3((current / scale - 1) * scaleLength, 0, 0);
        configurableJoint.connectedAnchor = transform.localPosition;
    }
}
