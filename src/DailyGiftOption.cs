/*
 * One gift slot on the daily-gift draw wheel. It shows the gift's count and icon and overrides the
 * SpecialEffectLuck hooks that the wheel calls to highlight, reset, grey out or confirm it. Its
 * gift comes from DailyGiftManage by optionIndexID, which SpecialEffectLuckDrawTurn sets before it
 * calls InitInfo. When chosen, the slot twinkles for one second, then reports to the parent
 * UIDailyGift and switches to its taken look.
 */
using UnityEngine;

public class DailyGiftOption : SpecialEffectLuck {
	private UISprite sprite;
	private Transform check;
	private SpecialEffectTwinkle effectTwinkle;
	private UIDailyGift m_uiDailyGift;
	
	private void Awake()
	{
		m_uiDailyGift = gameObject.GetComponentInParent<UIDailyGift>();
		sprite = gameObject.GetComponent<UISprite>();
		effectTwinkle = gameObject.GetComponent<SpecialEffectTwinkle>();
		check = transform.FindChild("check");
		// The twinkle starts off; within this class only checkedShow turns it on.
		effectTwinkle.enabled = false;
	}
	
	public void SetDailyGiftInfo(int dailyGiftID)
	{
		SetDailyGiftInfo(DailyGiftManage.MyToDay_DailyGifts(dailyGiftID));
	}
	public void SetDailyGiftInfo(WelveVo.DailyGiftStruct dailyGift)
	{
		// A null gift leaves the label and icon as they were.
		if(dailyGift == null)
		{
			return;
		}
		
		string labTextString = string.Empty;
		string spriteName = string.Empty;
		
		UILabel lab = gameObject.GetComponentInChildren<UILabel>();
		UISprite spr = transform.FindChild("sign").GetComponent<UISprite>();
		
		switch(dailyGift.giftType)
		{
		case GiftType.Money:
			labTextString = "X " + dailyGift.moneyNum;
			// The minus one maps type 1 to entry 0 of the sprite table, e.g. moneyType 1 picks
			// MoneySpriteNames[0].
			spriteName = UIDailyGift.MoneySpriteNames[(int)dailyGift.moneyType - 1];
			break;
		case GiftType.CarPoint:
			labTextString = "X " + dailyGift.carPointNum;
			spriteName = UIDailyGift.CarPointSpriteNames[dailyGift.carPointType - 1];
			break;
		case GiftType.TechnologyPoint:
			labTextString = "X " + dailyGift.technologyPointNum;
			spriteName = UIDailyGift.TechnologyPointSpriteNames[(int)dailyGift.technologyPointType - 1];
			break;
		// Other gift types leave both strings empty, so the label and icon are cleared below.
		default:
			Debug.Log("What UITreasureBoxOpen????");
			break;
		}
		
		lab.text = labTextString;
		spr.spriteName = spriteName;
		spr.MakePixelPerfect();
	}
	
	public override void InitInfo()
	{
		SetDailyGiftInfo(optionIndexID);
	}
	
	public override void specialShow()
	{
		sprite.spriteName = "DailyBonus_Selected";
		NGUITools.SetActive(check.gameObject,false);
	}
	
	public override void recoveryNormal()
	{
		effectTwinkle.enabled = false;
		sprite.spriteName = "OpenBox_Bg";
		NGUITools.SetActive(check.gameObject,false);
	}
	
	public override void unableShow()
	{
		effectTwinkle.enabled = false;
		sprite.spriteName = "OpenBox_Bg";
		NGUITools.SetActive(check.gameObject,true);
	}
	
	public override void checkedShow()
	{
		NGUITools.SetActive(check.gameObject,false);
		effectTwinkle.enabled = true;
		// CloseTwinkle is invoked by name one second later, so the twinkle shows for that long
		// before the slot takes its taken look.
		Invoke("CloseTwinkle",1f);
	}
	
	private void CloseTwinkle()
	{
		m_uiDailyGift.checkedShow(optionIndexID);
		unableShow();
	}
	
	public override bool isAttendTurn()
	{
		// A slot takes part in the spin only while MyToDay_DailyGiftGetState for its index is
		// false.
		return !DailyGiftManage.MyToDay_DailyGiftGetState(optionIndexID);
	}
}
