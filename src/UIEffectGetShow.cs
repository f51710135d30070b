/*
 * Fills a reward pop-up with an icon and a "+ X n" amount taken from an achievement, a money
 * reward or a daily bonus. HelpShowBack deactivates it.
 */
using UnityEngine;

public class UIEffectGetShow : UISpecialEffectUser 
{
	// 标志
	public UISprite sprSign;
	
	public UILabel labNumber;

	// 获得信息 对应 获得物品标志+数量
	public void SetInfoOfAchievement (AchievementStruct dataAchievement)
	{		
		// A null argument returns before anything is changed, so the previous contents remain.
		if (null == dataAchievement)
			return;

		// 获得物品上的数量
		string labNumberString = string.Empty;

		// A gift type other than these three leaves the label empty.
		switch (dataAchievement.giftType)
		{
			case GiftType.Money : labNumberString		= "+ X " + dataAchievement.moneyNum.ToString();			break;
			case GiftType.CarPoint : labNumberString 	= "+ X " + dataAchievement.carTypePoints.ToString();	break;
			case GiftType.TechnologyPoint : labNumberString = "+ X " + dataAchievement.technologyPoints.ToString();break;
		}

		labNumber.text = labNumberString;
	
		
		// 获得物品
		string sprSignString = string.Empty;
		switch (dataAchievement.giftType)
		{
			// The sprite-name arrays are indexed by type minus one: type 1 uses index 0, and a
			// type of 0 throws IndexOutOfRangeException.
			case GiftType.Money : sprSignString 			= AchievementSingle.strMoneySpriteNames[(int)dataAchievement.moneyType - 1]; 	break;		
			case GiftType.CarPoint : sprSignString 			= AchievementSingle.strCarPointsSpriteNames[dataAchievement.carType - 1];		break;
			case GiftType.TechnologyPoint : sprSignString 	= AchievementSingle.strTechnologyPointsSpriteNames[(int)dataAchievement.technologyPointType - 1];		break;
		}

		sprSign.spriteName = sprSignString;
		// MakePixelPerfect resizes the sprite to the native size of the newly chosen image, so
		// icons of different sizes are not stretched.
		sprSign.MakePixelPerfect();
	}

	// 获得信息 对应 获得物品标志+数量
	public void SetInfoOfMoney (MoneyType moneyType, int moneyNum)
	{		
		// 获得物品上的数量
		string labNumberString = string.Empty;
		labNumberString		= "+ X " + moneyNum.ToString();		
		labNumber.text = labNumberString;
		
		// 获得物品
		string sprSignString = string.Empty;
		// Money types index strMoneySpriteNames from 1, the same way SetInfoOfAchievement does.
		sprSignString 			= AchievementSingle.strMoneySpriteNames[(int)moneyType - 1]; 
		
		sprSign.spriteName = sprSignString;
		sprSign.MakePixelPerfect();
	}

	public void SetInfoOfDailyBonus (DailyBonusStruct dailyBonusStruct)
	{				
		string sprSignString = string.Empty;

		switch (dailyBonusStruct.giftType)
		{
			// Money hands off to SetInfoOfMoney and returns, skipping the shared icon assignment
			// below because that method already does it.
			case GiftType.Money : 
				SetInfoOfMoney(dailyBonusStruct.moneyType, dailyBonusStruct.moneyNum); 
				return; 		
			case GiftType.CarPoint :
				sprSignString 			= AchievementSingle.strCarPointsSpriteNames[dailyBonusStruct.carPointType - 1];					
				labNumber.text = "+ X " + dailyBonusStruct.carPointNum.ToString();
				break;
			case GiftType.TechnologyPoint :
				sprSignString 	= AchievementSingle.strTechnologyPointsSpriteNames[(int)dailyBonusStruct.technologyPointType - 1]; 			
				labNumber.text = "+ X " + dailyBonusStruct.technologyPointNum.ToString();
				break;
			// An unknown gift type logs an error and sets an empty sprite name.
			default: Debug.LogError("GetAchievementReward error"); break;
		}

		sprSign.spriteName = sprSignString;
		sprSign.MakePixelPerfect();
	}

	public override void HelpShowBack ()
	{
		SpecialEffectControl.SetActive(this.gameObject, false);
	}
		
}
