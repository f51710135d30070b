/*
 * Toggles the destruction entity; activating it also shows all its boxes again, so each run starts
 * full.
 */
using UnityEngine;

public class EntityDestruction : SmallGameEntity
{
	public DestructionBoxs m_destructionBoxs;

	public override void setActiveEntity(bool state)
	{
		entityObject.gameObject.SetActive(state);
		if(null != m_destructionBoxs && state)
		{
			m_destructionBoxs.resetDestrutionBoxs();
		}
	}
}
