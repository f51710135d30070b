/*
 * A money pop-up whose HelpShowBack hook deactivates its object.
 */
using UnityEngine;


public class UIEffectMoneyShow : UISpecialEffectUser 
{		
	public override void HelpShowBack ()
	{			
		SpecialEffectControl.SetActive(this.gameObject, false);
	}
	
}
