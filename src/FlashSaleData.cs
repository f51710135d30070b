/*
 * Fixed reward bundles for the three flash-sale offers. Each FlashSaleStruct describes one gift,
 * and its giftType decides which of its fields count. Init fills the three lists, and
 * FlashSaleManage walks a list to grant its gifts when the matching offer is bought.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The reward loop reads only the fields that match giftType: moneyType and moneyNum for Money,
/// carPointType for CarPoint, and technologyPointType and technologyPointNum for TechnologyPoint;
/// carPointNum is not read there.
/// </summary>
public class FlashSaleStruct
{
	public int moneyNum;
	public GiftType giftType = GiftType.Money;
	public MoneyType moneyType = MoneyType.Gold;
	public int carPointType = 1;
	public int carPointNum = 1;
	public TechnologyPointType technologyPointType = TechnologyPointType.Brake;
	public int technologyPointNum = 1;
	public FlashSaleStruct(){}
}

public static class FlashSaleData
{
	public static List<FlashSaleStruct> firstFlashSale = new List<FlashSaleStruct>();
	public static List<FlashSaleStruct> secondFlashSale = new List<FlashSaleStruct>();
	public static List<FlashSaleStruct> thirdFlashSale = new List<FlashSaleStruct>();

	/// <summary>
	/// Init appends rather than replaces, so each call adds another copy of every gift, and a later
	/// grant hands out each copy. After one call the first offer holds one gift, the second four
	/// and the third two.
	/// </summary>
	public static void Init()
	{
		FlashSaleStruct flashSaleStruct = null;

		flashSaleStruct = new FlashSaleStruct();
		flashSaleStruct.giftType = GiftType.Money;
		flashSaleStruct.moneyType = MoneyType.Diamond;
		flashSaleStruct.moneyNum = 255;
		firstFlashSale.Add(flashSaleStruct);

		flashSaleStruct = new FlashSaleStruct();
		flashSaleStruct.giftType = GiftType.Money;
		flashSaleStruct.moneyType = MoneyType.Gold;
		flashSaleStruct.moneyNum = 135000;
		secondFlashSale.Add(flashSaleStruct);
		flashSaleStruct = new FlashSaleStruct();
		flashSaleStruct.giftType = GiftType.TechnologyPoint;
		flashSaleStruct.technologyPointType = TechnologyPointType.Power;
		flashSaleStruct.technologyPointNum = 10;
		secondFlashSale.Add(flashSaleStruct);
		flashSaleStruct = new FlashSaleStruct();
		flashSaleStruct.giftType = GiftType.TechnologyPoint;
		flashSaleStruct.technologyPointType = TechnologyPointType.Control;
		flashSaleStruct.technologyPointNum = 10;
		secondFlashSale.Add(flashSaleStruct);
		flashSaleStruct = new FlashSaleStruct();
		flashSaleStruct.giftType = GiftType.TechnologyPoint;
		flashSaleStruct.technologyPointType = TechnologyPointType.Brake;
		flashSaleStruct.technologyPointNum = 10;
		secondFlashSale.Add(flashSaleStruct);

		flashSaleStruct = new FlashSaleStruct();
		flashSaleStruct.giftType = GiftType.CarPoint;
		flashSaleStruct.carPointType = 8;
		flashSaleStruct.carPointNum = 1;
		thirdFlashSale.Add(flashSaleStruct);
		flashSaleStruct = new FlashSaleStruct();
		flashSaleStruct.giftType = GiftType.Money;
		flashSaleStruct.moneyType = MoneyType.Diamond;
		flashSaleStruct.moneyNum = 800;
		thirdFlashSale.Add(flashSaleStruct);
	}
}
