/*
 * Entry zone for one small game, active only in RACERACE levels. When the player's car enters, it
 * makes its parent SmallGameIndivid current and shows that game's info in UIPlay; when the car
 * leaves, the info is hidden again.
 */
using UnityEngine;

public class SmallGameEntrance : MonoBehaviour
{
	private SmallGameIndivid smallGameIndivid;

	private void Awake()
	{
		smallGameIndivid = gameObject.GetComponentInParent<SmallGameIndivid>();
	}

	private void OnTriggerEnter(Collider collider)
	{
		if(GameLevelType.RACERACE != GlobalData.GetGameLevelType())
		{
			return;
		}

		if(LayerMask.NameToLayer("PlayerCar") == collider.gameObject.layer)
		{
			// Selecting here loads the saved best before the UI reads the record.
			SmallGameControl.SetCurrentSmallGameIndivid(smallGameIndivid);
			Singleton<UIPlay>.Instance.setSmallGameInfo(smallGameIndivid.smallGameInfoStruct, true);
		}
	}

	private void OnTriggerExit(Collider collider)
	{
		if(GameLevelType.RACERACE != GlobalData.GetGameLevelType())
		{
			return;
		}

		if(LayerMask.NameToLayer("PlayerCar") == collider.gameObject.layer)
		{
			Singleton<UIPlay>.Instance.setSmallGameInfo(smallGameIndivid.smallGameInfoStruct, false);
		}
	}

	//*************      华丽的分割线     *****************
	public void setActiveEntrance(bool state)
	{
		gameObject.SetActive(state);
	}
}
