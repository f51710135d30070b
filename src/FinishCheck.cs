/*
 * Finish-line trigger: the player's car entering it raises the small-game settlement event.
 */
using UnityEngine;

public class FinishCheck : MonoBehaviour
{
	private void OnTriggerEnter(Collider collider)
	{
		if(LayerMask.NameToLayer("PlayerCar") == collider.gameObject.layer)
		{
			//派发小游戏结束的事件
			SmallGameControl.Implement_OnSmallGameSettlement();
		}
	}
}
