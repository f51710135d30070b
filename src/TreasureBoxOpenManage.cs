/*
 * Rolls the gifts from a treasure box into one shared static list and immediately credits them
 * through PlayerPossessData. OpenTreasureBox picks the grade's tables and fills the list with
 * SetListTreasureBoxGifts. OpenTreasureBoxPay fills it with PayGiftData's car gifts. Both then
 * call GetTreasureBoxReward. The list is cleared at the start of each open and kept afterwards, so
 * GetListTreasureBoxGifts shows the most recent roll. Calling GetTreasureBoxReward a second time
 * credits that roll again. Each pick uses a running-sum walk over a weight array compared against
 * Random.value.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A single rolled gift. Only the fields that match giftType are set; the rest keep these defaults.
/// </summary>
public class TreasureBoxGiftStruct{
	//当前获取物品的类别
	public GiftType giftType = GiftType.Money;
	//当前获取金币的类型
	public MoneyType moneyType = MoneyType.Gold;
	//当前获取金币的数量
	public int moneyNum = 0;
	//当前获取车的类型
	public int carType = 0;
	//当前获取科技点的类型
	public TechnologyPointType technologyPointType = TechnologyPointType.Brake;
}

public static class TreasureBoxOpenManage {
	
	//储存玩家获得的物品
	private static List<TreasureBoxGiftStruct> list_TreasureBoxGifts = new List<TreasureBoxGiftStruct>();

	/// <summary>
	/// Returns the live list itself, so its contents change when the next box is opened.
	/// </summary>
	public static List<TreasureBoxGiftStruct> GetListTreasureBoxGifts(){
		return list_TreasureBoxGifts;
	}
	
	//获得奖励
	public static void GetTreasureBoxReward()
	{
		// An empty list, for example after opening a NULL box, credits nothing.
		if(list_TreasureBoxGifts.Count <= 0){
			return ;
		}
		
		for(int i=0, count = list_TreasureBoxGifts.Count; i<count; i++){
			switch(list_TreasureBoxGifts[i].giftType)
			{
			case GiftType.Money:
				PlayerPossessData.AddMoneyNum(list_TreasureBoxGifts[i].moneyType, list_TreasureBoxGifts[i].moneyNum);
				break;
			case GiftType.CarPoint:
				// Car and technology gifts each add exactly one point of the rolled type.
				PlayerPossessData.AddCarTypePoints(list_TreasureBoxGifts[i].carType, 1);
				break;
			case GiftType.TechnologyPoint:
				PlayerPossessData.AddTechnologyPoints(list_TreasureBoxGifts[i].technologyPointType, 1);
				break;
			default:
				Debug.LogError("GetAchievementReward error");
				break;
			}
		}
	}
	
	public static void OpenTreasureBox(TreasureBoxGrade treasureBoxGrade)
	{
		list_TreasureBoxGifts.Clear();
		switch(treasureBoxGrade)
		{
		case TreasureBoxGrade.Green:
			SetListTreasureBoxGifts(GreenGiftData.GiftCounts,GreenGiftData.MoneyCount,GreenGiftData.CarPointCount,GreenGiftData.TechnologyPointCount,
						GreenGiftData.m_MoneyType,GreenGiftData.m_MoneyNum,GreenGiftData.m_MoneyProbability,GreenGiftData.m_CarsProbability,GreenGiftData.m_TechnologyPointProbability);
			break;
		case TreasureBoxGrade.Yellow:
			SetListTreasureBoxGifts(YellowGiftData.GiftCounts,YellowGiftData.MoneyCount,YellowGiftData.CarPointCount,YellowGiftData.TechnologyPointCount,
					YellowGiftData.m_MoneyType,YellowGiftData.m_MoneyNum,YellowGiftData.m_MoneyProbability,YellowGiftData.m_CarsProbability,YellowGiftData.m_TechnologyPointProbability);
			break;
		case TreasureBoxGrade.Red:
			SetListTreasureBoxGifts(RedGiftData.GiftCounts,RedGiftData.MoneyCount,RedGiftData.CarPointCount,RedGiftData.TechnologyPointCount,
					RedGiftData.m_MoneyType,RedGiftData.m_MoneyNum,RedGiftData.m_MoneyProbability,RedGiftData.m_CarsProbability,RedGiftData.m_TechnologyPointProbability);
			break;
		// A NULL grade leaves the list empty, so the reward call that follows does nothing.
		case TreasureBoxGrade.NULL:
			break;
		default:
			break;
		}
		GetTreasureBoxReward();
	}

	public static void OpenTreasureBoxPay()
	{
		list_TreasureBoxGifts.Clear();
		for(int i=0; i<PayGiftData.GiftCounts; i++)
		{
			var thistreasureBoxGiftStruct = new TreasureBoxGiftStruct();
			thistreasureBoxGiftStruct.giftType = GiftType.CarPoint;
			
			//车开始随机
			float randomValue = Random.value;
			// Car types are 1-based: a roll of 0.3 passes the sums 0.125 and 0.25 and stops at
			// 0.375, giving index 2 and type 3. If no running sum exceeds the roll, carType keeps
			// its default of 0.
			float sumValue = 0;
			for(int j= 0; j<PayGiftData.m_CarsProbability.Length; j++)
			{
				sumValue += PayGiftData.m_CarsProbability[j];
				if(randomValue < sumValue)
				{
					thistreasureBoxGiftStruct.carType = (j+1);
					break;
				}
			}
			list_TreasureBoxGifts.Add(thistreasureBoxGiftStruct);
		}
		GetTreasureBoxReward();
	}
	
	public static int GetTreasureBoxPayPrice()
	{
		return PayGiftData.priceDiamond;
	}

	private static void SetListTreasureBoxGifts(int GiftCounts,int[] MoneyCount,float CarPointCount,float TechnologyPointCount,
		MoneyType[] m_MoneyType,int[] m_MoneyNum,float[] m_MoneyProbability,float[] m_CarsProbability,float[] m_TechnologyPointProbability)
	{
		list_TreasureBoxGifts.Clear();
		
		// Random.Range with int bounds excludes the upper bound, so each MoneyCount entry is
		// equally likely; Green's {1,2} gives 1 or 2.
		int moneyCounts = MoneyCount[Random.Range(0, MoneyCount.Length)];
		float randomValue = 0;
		float sumValue = 0;
		
		//金钱开始随机
		for(int i=0; i<moneyCounts; i++)
		{
			var thistreasureBoxGiftStruct = new TreasureBoxGiftStruct();
			thistreasureBoxGiftStruct.giftType = GiftType.Money;
			
			//种类开始随机
			randomValue = Random.value;
			sumValue = 0;
			// The money type and amount come from the same index. The walk stops at the first
			// running sum that exceeds the roll.
			for(int j= 0; j<m_MoneyProbability.Length; j++)
			{
				sumValue += m_MoneyProbability[j];
				if(randomValue < sumValue)
				{
					thistreasureBoxGiftStruct.moneyType = m_MoneyType[j];
					thistreasureBoxGiftStruct.moneyNum = m_MoneyNum[j];
					break;
				}
			}
			list_TreasureBoxGifts.Add(thistreasureBoxGiftStruct);
		}

		//车 和 科技物品开始随机
		for(int i=moneyCounts; i<GiftCounts; i++)
		{
			var thistreasureBoxGiftStruct = new TreasureBoxGiftStruct();
			
			// A roll below CarPointCount makes this gift a car point. With Yellow's 0.7, that
			// happens about 70% of the time; otherwise it is a technology point.
			randomValue = Random.value;
			//判断是车还是科技物品
			if(randomValue < CarPointCount)
			{
				thistreasureBoxGiftStruct.giftType = GiftType.CarPoint;
				//车开始随机
				randomValue = Random.value;
				sumValue = 0;
				for(int j= 0; j<m_CarsProbability.Length; j++)
				{
					sumValue += m_CarsProbability[j];
					if(randomValue < sumValue)
					{
						thistreasureBoxGiftStruct.carType = (j+1);
						break;
					}
				}
			}
			else
			{
				thistreasureBoxGiftStruct.giftType = GiftType.TechnologyPoint;
				//科技开始随机
				randomValue = Random.value;
				sumValue = 0;
				for(int j= 0; j<m_TechnologyPointProbability.Length; j++)
				{
					sumValue += m_TechnologyPointProbability[j];
					if(randomValue < sumValue)
					{
						// Technology types are cast from the 1-based index, so the three equal
						// weights pick enum values 1, 2 or 3.
						thistreasureBoxGiftStruct.technologyPointType = (TechnologyPointType)(j+1);
						break;
					}
				}
			}
			list_TreasureBoxGifts.Add(thistreasureBoxGiftStruct);
		}
	}

		
}
