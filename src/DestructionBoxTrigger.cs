/*
 * Collectible box: when a collider on the PlayerCar layer enters, it plays a money effect, scores
 * one point and is hidden by its owning DestructionBoxs.
 */
using UnityEngine;

public class DestructionBoxTrigger : MonoBehaviour
{
	[HideInInspector]
	public DestructionBoxs thisParent;

	public bool IsRandomMessy = true;

	//--------------------------------------------------
	void Awake()
	{
		if(IsRandomMessy)
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, 360.0f * Random.value, transform.eulerAngles.z);
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if(LayerMask.NameToLayer("PlayerCar") == collider.gameObject.layer)
		{
			Singleton<UIEffect>.Instance.createEffectMoneyShow();
			SmallGameControl.AddSmallGameCurrentScore(1);
			// thisParent is set by a DestructionBoxs above this box; without one the box stays
			// active and scores again on every entry.
			if(thisParent)
			{
				thisParent.recycle(this);
			}
		}
	}
}
