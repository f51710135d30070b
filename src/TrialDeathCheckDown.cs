/*
 * Fires UseTrailer only after the paired upper trigger was entered, then disarms the pair until
 * the upper trigger is entered again.
 */
using UnityEngine;

public class TrialDeathCheckDown : MonoBehaviour
{
	public TrialDeathCheckUp trialDeathCheckUp;
	
	void OnTriggerEnter(Collider other)
	{
		if (LayerMask.NameToLayer("PlayerCar") == other.gameObject.layer)
		{
			CarTrigger CarTrigger = other.gameObject.GetComponentInParent<CarTrigger>();
			if (null != CarTrigger && trialDeathCheckUp.isDeathCheck)
			{
				CarTrigger.UseTrailer();
				trialDeathCheckUp.isDeathCheck = false;
			}
		}
	}
}
