/*
 * Marks the car show's btnCar_02 button with tranLuck and watches gold and car-point changes.
 * Clicking that car removes the marker and recycles the tutorial, or destroys it if car 2 is
 * already bought. On a currency change it stops when any car from row 2 onward is bought. When car
 * 2 becomes unaffordable with both currencies, it hides itself and loads the tutorial UI numbered
 * UITutorial_PurchaseCarDetect_ID.
 */
using UnityEngine;

public class UITutorial_PurchaseCarClick : UITutorial {

	private Transform carShow_Luck;
	private UIButton btnCar;
	private int carType = 2;
	private int UITutorial_PurchaseCarDetect_ID = 19;
	public Transform tranLuck;
	
	// Use this for initialization
	void Start() {
		UIControl uiControl = (UIControl)FindObjectOfType(typeof(UIControl));
		if (uiControl) {
			UIButton carBtn = uiControl.uiCarShow.GetComponent<UICarShow>().btnCar_02;
			if (null != carBtn) {
				UIEventListener.Get(carBtn.gameObject).onClick += OnClickBtnCar;
				this.carShow_Luck = carBtn.transform;
			}

			// tranLuck is moved under the car button at local zero, so it follows that button
			// instead of this object.
			this.tranLuck.SetParent(carShow_Luck);
			this.tranLuck.localPosition = Vector3.zero;
			this.btnCar = carBtn;
		} else {
			Debug.LogWarning("UIControl !!!");
		}
		PlayerPossessData.RegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
		PlayerPossessData.RegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
	}
	
	void OnDestroy() {
		PlayerPossessData.UnRegisterOnMoneyChangeListener(OnMoneyAndCarPointChange);
		PlayerPossessData.UnRegisterOnCarPointChangeListener(OnMoneyAndCarPointChange);
		if (null != btnCar) {
			UIEventListener.Get(btnCar.gameObject).onClick -= OnClickBtnCar;
		}
	}

	void OnMoneyAndCarPointChange() {
			//检测是否有车可以购买，在没有入手两个车的基础上
			for (int i = 1; i < GameData.MAX_CAR_COUNT; ++i) {
				if (WelveVo.Table_UserCar.QueryRow(i+1).purchaseState == 1) {
					Destroy(tranLuck.gameObject);
					NGUITools.SetActive(gameObject, false);
					TutorialManage.GetTutorialPurchaseState();
					return;
				}
			}
			//每辆车买完之后继续检测进度
			if (WelveVo.Table_UserCar.QueryRow(carType).purchaseState == 1) {
				Destroy(tranLuck.gameObject);
				NGUITools.SetActive(gameObject, false);
				TutorialManage.GetTutorialPurchaseState();
			}
			// Gives up only when neither currency covers the price, for example when both gold and
			// car points fall short.
			if (WelveVo.Table_Car.PurchasePriceMoneyNum(carType) > PlayerPossessData.GetMoneyNum(MoneyType.Gold) &&
				WelveVo.Table_Car.PurchasePriceCarPoint(carType) > PlayerPossessData.GetCarTypePoints(carType)) {
					Destroy(tranLuck.gameObject);
					SpecialEffectControl.SetActive(gameObject, false, true);
					Singleton<TutorialUIControl>.Instance.LoadTutorialUI(UITutorial_PurchaseCarDetect_ID);
			}
	}
	
	void OnClickBtnCar(GameObject button) {
		Destroy(tranLuck.gameObject);
		//排除已经购买过汽车的情况下
		if (WelveVo.Table_UserCar.QueryRow(carType).purchaseState == 0) {
			thisControl.Recycle(this);
		} else {
			Destroy(gameObject);
		}
	}
}
