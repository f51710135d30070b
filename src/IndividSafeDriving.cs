/*
 * Safe-driving individ that keeps the base entrance behaviour unchanged.
 */
using UnityEngine;

public class IndividSafeDriving : SmallGameIndivid
{
	public override void setActiveEntrance(bool state)
	{
		base.setActiveEntrance(state);
	}
}
