/*
 * Destruction-game individ that keeps the base entrance behaviour unchanged.
 */
using UnityEngine;

public class IndividDestruction : SmallGameIndivid
{
	public override void setActiveEntrance(bool state)
	{
		base.setActiveEntrance(state);
	}
}
