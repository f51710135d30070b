/*
 * Holds the daily bonus table and pays out rewards. Init fills one DailyBonusStruct per day from
 * DailyBonusValues, and both the lookup and payout methods take a 1-based day clamped into
 * 1..DailyBonusCount. Payout credits PlayerPossessData and then notifies registered listeners with
 * that day. Init has to run before either method, since the table starts null. The remind flag is
 * a separate in-memory switch that stays true once set.
 */
using UnityEngine;
using VelteVia;

/// <summary>
/// One day's reward; the payout reads only the fields that match giftType.
/// </summary>
public class DailyBonusStruct
{
	public int DailyBonusID = 1;
	public GiftType giftType = GiftType.Money;
	public MoneyType moneyType = MoneyType.Gold;
	public int moneyNum;
	public int carPointType = 1;
	public int carPointNum = 1;
	public TechnologyPointType technologyPointType = TechnologyPointType.Brake;
	public int technologyPointNum = 1;
}

public static class DailyBonusManage
{
	public static int DailyBonusCount = 7;
	/// <summary>
	/// Must hold at least DailyBonusCount entries, because Init indexes it by day.
	/// </summary>
	static int[] DailyBonusValues = { 150, 150, 500, 750, 1500, 2500, 5 };
	static DailyBonusStruct[] Data_DailyBonus;

	static VelteVia.IntDelegate OnGetDailyBonusReward;

	static bool IsRemindRewardState = false;

	public static void Init ()
	{
		Data_DailyBonus = new DailyBonusStruct[DailyBonusCount];
		for (int i = 0; i < DailyBonusCount; i++) {
			Data_DailyBonus [i] = new DailyBonusStruct ();

			// Day 7 grants 5 points for car type 8, day 2 pays 150 diamonds, and the other days
			// pay gold (150, 500, 750, 1500, 2500).
			if (i == 6) {
				Data_DailyBonus [i].giftType = GiftType.CarPoint;
				Data_DailyBonus [i].carPointType = 8;
				Data_DailyBonus [i].carPointNum = DailyBonusValues [i];
			} else {
				Data_DailyBonus [i].giftType = GiftType.Money;
				if (i == 1) {
					Data_DailyBonus [i].moneyType = MoneyType.Diamond;
				} else {
					Data_DailyBonus [i].moneyType = MoneyType.Gold;
				}
				Data_DailyBonus [i].moneyNum = DailyBonusValues [i];
			}
			
		}
	}

	public static DailyBonusStruct GetDailyBonusData (int dailyBonusIndex = 1)
	{ 
		// Out-of-range days are clamped: 0 reads day 1, and 9 reads day 7.
		return Data_DailyBonus [Mathf.Clamp (dailyBonusIndex, 1, DailyBonusCount) - 1];
	}

	public static void GetDailyBonusReward (int dailyBonusIndex)
	{
		dailyBonusIndex = Mathf.Clamp (dailyBonusIndex, 1, DailyBonusCount);
		switch (Data_DailyBonus [dailyBonusIndex - 1].giftType) {
		case GiftType.Money:
			PlayerPossessData.AddMoneyNum (Data_DailyBonus [dailyBonusIndex - 1].moneyType, Data_DailyBonus [dailyBonusIndex - 1].moneyNum);
			break;
		case GiftType.CarPoint:
			PlayerPossessData.AddCarTypePoints (Data_DailyBonus [dailyBonusIndex - 1].carPointType, Data_DailyBonus [dailyBonusIndex - 1].carPointNum);
			break;
		case GiftType.TechnologyPoint:
			PlayerPossessData.AddTechnologyPoints (Data_DailyBonus [dailyBonusIndex - 1].technologyPointType, Data_DailyBonus [dailyBonusIndex - 1].technologyPointNum);
			break;
		default:
			Debug.LogError ("GetAchievementReward error");
			break;
		}

		// Listeners receive the clamped day, not the raw argument.
		if (OnGetDailyBonusReward != null) {
			OnGetDailyBonusReward (dailyBonusIndex);
		}
	}

	public static void RecordRemindRewardState ()
	{
		IsRemindRewardState = true;
	}

	public static bool GetRemindRewardState ()
	{
		return IsRemindRewardState;
	}

	public static void RegisterOnGetDailyBonusRewardListener (IntDelegate listener)
	{
		OnGetDailyBonusReward += listener;
	}

	public static void UnRegisterOnGetDailyBonusRewardListener (IntDelegate listener)
	{
		OnGetDailyBonusReward -= listener;
	}
}
