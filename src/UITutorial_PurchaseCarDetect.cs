/*
 * Waits until car carType, 2 by default, can be bought, then recycles. Start registers for gold
 * and car-point changes and runs the check once immediately, so a player who can already afford
 * the car moves on at once. Any bought car from row 2 onward instead hides the tutorial.
 */
using UnityEngine;

public class UITutorial_PurchaseCarDetect : UITutorial {

	public int carType = 2;

	void Start() {
		PlayerPossessData.RegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
		PlayerPossessData.RegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
		OnMoneyAndCarPointChange();
	}

	void OnDestroy() {
		PlayerPossessData.UnRegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
		PlayerPossessData.UnRegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
	}
	
	void OnMoneyAndCarPointChange() {
		//检测是否有车可以购买，在没有入手两个车的基础上
		for (int i = 1; i < GameData.MAX_CAR_COUNT; ++i) {
			// With the default carType of 2 and a MAX_CAR_COUNT of at least 2, row 2 is covered
			// here. A purchased carType therefore returns before the later check.
			if (WelveVo.Table_UserCar.QueryRow(i+1).purchaseState == 1) {
				PlayerPossessData.UnRegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
				PlayerPossessData.UnRegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
				NGUITools.SetActive(gameObject, false);
				TutorialManage.GetTutorialPurchaseState();
				return;
			}
		}
		//每辆车买完之后继续检测进度
		if (WelveVo.Table_UserCar.QueryRow(carType).purchaseState == 0) {
			// Either currency suffices here, the reverse of the both-short test in
			// UITutorial_PurchaseCarClick.
			if (WelveVo.Table_Car.PurchasePriceMoneyNum(carType) <= PlayerPossessData.GetMoneyNum(MoneyType.Gold) ||
				WelveVo.Table_Car.PurchasePriceCarPoint(carType) <= PlayerPossessData.GetCarTypePoints(carType)) {
					PlayerPossessData.UnRegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
					PlayerPossessData.UnRegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
					thisControl.Recycle(this);
			}
		} else {
				PlayerPossessData.UnRegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
				PlayerPossessData.UnRegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
				NGUITools.SetActive(gameObject, false);
		}
	}
	
}
