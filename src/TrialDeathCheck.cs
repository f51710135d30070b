/*
 * Calls UseTrailer on the CarTrigger of a player car every time the car enters this trigger.
 */
using UnityEngine;

public class TrialDeathCheck : MonoBehaviour
{
	
	private void OnTriggerEnter(Collider other)
	{
		if (LayerMask.NameToLayer("PlayerCar") == other.gameObject.layer)
		{
			CarTrigger CarTrigger = other.gameObject.GetComponentInParent<CarTrigger>();
			if (null != CarTrigger)
			{
				CarTrigger.UseTrailer();
			}
		}
	}
}
