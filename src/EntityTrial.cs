/*
 * Toggles the trial entity object, and does nothing when none is assigned.
 */
using UnityEngine;

public class EntityTrial : SmallGameEntity
{
	public override void setActiveEntity(bool state)
	{
		if(null != entityObject)
		{
			entityObject.gameObject.SetActive(state);
		}
	}
}
