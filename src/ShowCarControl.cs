/*
 * Shows the player's chosen car in the garage showroom. ShowCurrentPlayerCar loads the showroom
 * prefab of the car GameData holds, puts it on this object in place of the car shown before and
 * keeps its transform in currentCom, which the showroom cameras look at.
 */
using UnityEngine;

public class ShowCarControl : Singleton<ShowCarControl>
{
	/// <summary>
	/// 当前展示的车辆
	/// </summary>
	[HideInInspector]
	public Transform currentCom;

	/// <summary>
	/// 当前展示车辆的ID
	/// </summary>
	private int currentCarID = 0;

	/// <summary>
	/// 展示玩家当前选择的车辆
	/// </summary>
	public void ShowCurrentPlayerCar()
	{
		int carID = GameData.GetPlayerCarID();
		// The car already on show stays.
		if (carID == currentCarID && null != currentCom)
		{
			return;
		}
		if (null != currentCom)
		{
			Destroy(currentCom.gameObject);
		}

		GameObject showCar = Instantiate(Resources.Load(ResourcesManage.path_PerfabShowCars[carID - 1])) as GameObject;
		currentCom = showCar.transform;
		currentCom.parent = transform;
		currentCom.localPosition = Vector3.zero;
		currentCom.localRotation = Quaternion.identity;
		currentCarID = carID;
	}
}
