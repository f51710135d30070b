/*
 * Toggles the safe-driving entity object if one is assigned, and when IsCloseTargetPoint is set,
 * opens path point 0 of the first TrialPlayerPathPionts below it, on both show and hide.
 */
using UnityEngine;

public class EntitySafeDriving : SmallGameEntity {

	public bool IsCloseTargetPoint = false;

	public override void setActiveEntity(bool state)
	{
		if(null != entityObject)
		{
			entityObject.gameObject.SetActive(state);
		}

		if(IsCloseTargetPoint)
		{
			//查找链表路径组
			TrialPlayerPathPionts trialPlayerPathPionts = transform.GetComponentInChildren<TrialPlayerPathPionts>();
			if(null != trialPlayerPathPionts)
			{
				trialPlayerPathPionts.OpenNextPathPoints(0);
			}
		}
	}
}
