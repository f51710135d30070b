/*
 * Tracks the DestructionBoxTrigger children, links each one back to itself, hides a box once it is
 * collected and shows all of them again on reset.
 */
using UnityEngine;

public class DestructionBoxs : MonoBehaviour
{
	private DestructionBoxTrigger[] list_using;

	public EntityDestruction thisParent;
	
	private void Awake()
	{
		thisParent = gameObject.GetComponentInParent<EntityDestruction>();
		// GetComponentsInChildren skips inactive objects by default, so only boxes active at Awake
		// are tracked and later reset.
		list_using = gameObject.GetComponentsInChildren<DestructionBoxTrigger>();

		int list_using_Length = list_using.Length;
		for (int i = 0; i < list_using_Length; i++)
		{
			list_using[i].thisParent = this;
		}
	}

	public void resetDestrutionBoxs()
	{
		int i;
		int list_using_Length;

		list_using_Length = list_using.Length;
		for (i = 0; i < list_using_Length; i++)
		{
			list_using[i].gameObject.SetActive(true);
		}
	}
	
	public void recycle(DestructionBoxTrigger boxTrigger)
	{
		boxTrigger.gameObject.SetActive(false);
	}
}
