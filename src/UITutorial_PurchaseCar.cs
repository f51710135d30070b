/*
 * Overlays copies of the car show screen's gold and car-point purchase buttons for the car whose
 * id is tutorial_PurchaseCarID, 2. Start shows each copy only when the player holds enough of that
 * currency, copies the price labels, and hooks both real buttons plus the new-car confirm button.
 * A purchase click unhooks the buttons, records the tutorial purchase state and hides the overlay;
 * the later confirm click recycles it. Update keeps each visible copy's tint in step with its real
 * button.
 */
using UnityEngine;

public class UITutorial_PurchaseCar : UITutorial {

	private UISprite spr_PurchaseGold;
	private UISprite spr_PurchaseCarPoint;
	private UILabel lab_PurchaseGold;
	private UILabel lab_PurchaseCarPoint;
	private UISprite carShow_PurchaseGold;
	private UISprite carShow_PurchaseCarPoint;
	private int tutorial_PurchaseCarID = 2;
	public GameObject btnPurchaseGold;
	public GameObject btnPurchaseCarPoint;
	
	void Start() {
		// The sprites and labels are cached before the SetActive calls below.
		// GetComponentInChildren without includeInactive skips inactive objects.
		this.spr_PurchaseGold = this.btnPurchaseGold.GetComponent<UISprite>();
		this.spr_PurchaseCarPoint = this.btnPurchaseCarPoint.GetComponent<UISprite>();
		this.lab_PurchaseGold = this.btnPurchaseGold.GetComponentInChildren<UILabel>();
		this.lab_PurchaseCarPoint = this.btnPurchaseCarPoint.GetComponentInChildren<UILabel>();

		UICarShow uiCarShow = (UICarShow)FindObjectOfType(typeof(UICarShow));
		if (ReferenceEquals(null, uiCarShow) == false) {
			//是否可以购买
			NGUITools.SetActive(this.btnPurchaseGold, (PlayerPossessData.GetMoneyNum(MoneyType.Gold) >= WelveVo.Table_Car.PurchasePriceMoneyNum(this.tutorial_PurchaseCarID)));
			NGUITools.SetActive(this.btnPurchaseCarPoint, (PlayerPossessData.GetCarTypePoints(this.tutorial_PurchaseCarID) >= WelveVo.Table_Car.PurchasePriceCarPoint(this.tutorial_PurchaseCarID)));
			//价格
			lab_PurchaseGold.text = uiCarShow.btnPurchaseGold.GetComponentInChildren<UILabel>().text;
			lab_PurchaseCarPoint.text = uiCarShow.btnPurchaseCarPoint.GetComponentInChildren<UILabel>().text;

			carShow_PurchaseGold = uiCarShow.btnPurchaseGold.GetComponent<UISprite>();
			carShow_PurchaseCarPoint = uiCarShow.btnPurchaseCarPoint.GetComponent<UISprite>();
			
			UIEventListener.Get(uiCarShow.btnPurchaseGold.gameObject).onClick += OnClickPurchase;
			UIEventListener.Get(uiCarShow.btnPurchaseCarPoint.gameObject).onClick += OnClickPurchase;

			UIEventListener.Get(uiCarShow.m_uiGetNewCar.btnConfirm.gameObject).onClick += OnClickRecycle;
		}
	}

	void OnClickPurchase(GameObject button) {
		// Finds the car show again rather than caching it. Both buttons are unhooked so the
		// purchase is recorded once.
		UICarShow uiCarShow = (UICarShow)FindObjectOfType(typeof(UICarShow));
		if (ReferenceEquals(null, uiCarShow) == false) {
			UIEventListener.Get(uiCarShow.btnPurchaseGold.gameObject).onClick -= OnClickPurchase;
			UIEventListener.Get(uiCarShow.btnPurchaseCarPoint.gameObject).onClick -= OnClickPurchase;
		}

		TutorialManage.RecordTutorialPurchaseState();

		SpecialEffectControl.SetActive(gameObject, false, false);
	}

	void OnClickRecycle(GameObject button) {
		UIEventListener.Get(button).onClick -= OnClickRecycle;
		thisControl.Recycle(this);
	}

	void Update() {
		//金币按钮特效显示与按钮相关
		if (null != this.spr_PurchaseGold && this.spr_PurchaseGold.gameObject.activeInHierarchy && null != this.carShow_PurchaseGold) {
			this.spr_PurchaseGold.color = this.carShow_PurchaseGold.color;
		}
		//车辆点购买按钮特效显示与按钮相关
		if (null != this.spr_PurchaseCarPoint && this.spr_PurchaseCarPoint.gameObject.activeInHierarchy && null != this.carShow_PurchaseCarPoint) {
			this.spr_PurchaseCarPoint.color = this.carShow_PurchaseCarPoint.color;
		}
	}
}
