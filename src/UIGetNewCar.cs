/*
 * The pop-up that the car show opens after a car is bought: setRewardInfo writes the new car's
 * name, and the confirm button closes the pop-up.
 */
using UnityEngine;

public class UIGetNewCar : UISpecialEffectUser
{
	public UIButton btnConfirm;
	public UILabel labCarName;

	void Awake()
	{
		UIEventListener.Get(btnConfirm.gameObject).onClick += OnClickConfirm;
	}

	void OnClickConfirm(GameObject button)
	{
		SpecialEffectControl.SetActive(gameObject, false, false);
	}

	/// <summary>
	/// 显示获得的新车
	/// </summary>
	/// <param name="carID">车辆ID</param>
	public void setRewardInfo(int carID)
	{
		labCarName.text = PlayerCarManage.CAR_NAME[carID - 1];
	}
}
