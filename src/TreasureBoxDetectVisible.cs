/*
 * Forwards this object's Unity visibility callbacks to the assigned TreasureBoxShowControl.
 */
using UnityEngine;

public class TreasureBoxDetectVisible : MonoBehaviour {

	public TreasureBoxShowControl m_Control;

	private void OnBecameInvisible()
	{
		m_Control.MyOnBecameInvisible();
	}
	
	private void OnBecameVisible()
	{
		m_Control.MyOnBecameVisible();
	}
}
