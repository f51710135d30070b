/*
 * Runs three timed flash-sale offers in turn and keeps their state in PlayerPrefs. Init restores
 * the offer index, its start time and a finished flag. GetRemindTime derives the time left from
 * the server clock and calls RefreshFlashSale when it runs out; that advances the index, restarts
 * the clock and notifies listeners. A purchase bills a platform SKU, and the success callback
 * grants the matching FlashSaleData bundle and also advances the offer.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteVia;

public static class FlashSaleManage
{
	private static int FIRSTFLASHSALETIME = 172800;
	private static int SECONDFLASHSALETIME = 172800;
	private static int THIRDFLASHSALETIME = 259200;

	/// <summary>
	/// This is the 1-based index of the running offer, and a value above 3 means all offers are
	/// done. Both the field default and the saved-value fallback are 2, so a fresh install starts
	/// on the second offer.
	/// </summary>
	private static int CurrentFlashSaleIndex = 2;
	private static long CurrentFlashSaleStartTime;

	private static int ISFinishFlashSaleState = 0;

	//----------------------------------------------------------------------------------
	private static int newDayFristOpenShop = 1;

	public static void Init()
	{
		CurrentFlashSaleIndex = PlayerPrefs.GetInt("CURRENTFLASHSALEINDEX", 2);
		ISFinishFlashSaleState = PlayerPrefs.GetInt("ISFINISHFLASHSALESTATE", 0);
		
		if(PlayerPrefs.HasKey("CURRENTFLASHSALESTARTTIME"))
		{
			CurrentFlashSaleStartTime = long.Parse(PlayerPrefs.GetString("CURRENTFLASHSALESTARTTIME"));
		}
		else
		{
			CurrentFlashSaleStartTime = TimeManage.GetServerTime();
			PlayerPrefs.SetString("CURRENTFLASHSALESTARTTIME", CurrentFlashSaleStartTime.ToString());
		}
		
		newDayFristOpenShop = PlayerPrefs.GetInt("NEWDAYFRISTOPENSHOP", newDayFristOpenShop);
		// A bonus count above zero, or equal to -1, turns the first-open flag back on, whatever
		// value was saved.
		if(TimeManage.GetBonusCount() > 0 || TimeManage.GetBonusCount() == -1)
		{
			newDayFristOpenShop = 1;
		}

		FlashSaleData.Init();
	}

	public static bool IsNewDayFristOpenShop()
	{
		return newDayFristOpenShop != 0;
	}

	public static void RecordNewDayFristOpenShop()
	{
		PlayerPrefs.SetInt("NEWDAYFRISTOPENSHOP", newDayFristOpenShop = 0);
	}

	//----------------------------------------------------------------------------------
	private static int backGarageCount;
	public static void RecordBackGarageTime()
	{
		backGarageCount++;
	}
	
	/// <summary>
	/// Returns true from the third RecordBackGarageTime since the last EmptyBackGarageTime; the
	/// count lives only in memory and starts at zero on each launch.
	/// </summary>
	public static bool IsPopFlashSale()
	{
		return backGarageCount >= 3;
	}
	
	public static void EmptyBackGarageTime()
	{
		backGarageCount = 0;
	}

	//----------------------------------------------------------------------------------
	public static void RefreshFlashSale()
	{
		// The index and start time are saved before the finish check. For example, moving from 3
		// to 4 exceeds 3, so the finished flag is set and saved.
		PlayerPrefs.SetInt("CURRENTFLASHSALEINDEX", ++CurrentFlashSaleIndex);
		PlayerPrefs.SetString("CURRENTFLASHSALESTARTTIME", (CurrentFlashSaleStartTime = TimeManage.GetServerTime()).ToString());
		if(CurrentFlashSaleIndex > 3)
		{
			PlayerPrefs.SetInt("ISFINISHFLASHSALESTATE", ISFinishFlashSaleState = 1);
		}
		
		//派发时间刷新事件
		if(OnRefreshFlashSale != null)
		{
			OnRefreshFlashSale.Invoke();
		}
	}

	public static bool ISFinishFlashSale()
	{
		return ISFinishFlashSaleState == 1;
	}

	public static int GetCurrentFlashSaleIndex()
	{
		return CurrentFlashSaleIndex;
	}
	//---------------------------------------------------------------
	public static long GetRemindTime()
	{
		// Time left is the offer length minus the time since the start; for example, offer 2 begun
		// 100000 units ago leaves 172800 - 100000 = 72800. At zero or below it advances the offer
		// and returns 0. From index 4 on the result is always 0, so every call runs
		// RefreshFlashSale again.
		long returnValue;

		//----第一次结算
		if(CurrentFlashSaleIndex == 1)
		{
			returnValue = FIRSTFLASHSALETIME - (TimeManage.GetServerTime() - CurrentFlashSaleStartTime);
		}
		//----第二次结算
		else if(CurrentFlashSaleIndex == 2)
		{
			returnValue = SECONDFLASHSALETIME - (TimeManage.GetServerTime() - CurrentFlashSaleStartTime);
		}
		//----第三次结算
		else if(CurrentFlashSaleIndex == 3)
		{
			returnValue = THIRDFLASHSALETIME - (TimeManage.GetServerTime() - CurrentFlashSaleStartTime);
		}
		//----第四次结算
		else
		{
			returnValue = 0;
		}
		
		if(returnValue <= 0)
		{
			RefreshFlashSale();
			returnValue = 0;
		}

		return returnValue;
	}

	//---------------------------------------------------------------
	public static void GetFlashSaleReward(List<FlashSaleStruct> list_FlashSale)
	{
		// Grants each gift in list order according to its giftType; CarPoint marks car
		// carPointType as purchased, and unknown types are skipped.
		Debug.Log("GetFlashSaleReward");
		for (int i = 0; i < list_FlashSale.Count; i++)
		{
			switch(list_FlashSale[i].giftType)
			{
			case GiftType.Money:
				PlayerPossessData.AddMoneyNum(list_FlashSale[i].moneyType, list_FlashSale[i].moneyNum);
				break;
			case GiftType.CarPoint:
				WelveVo.Table_UserCar.RecordPurchaseState(list_FlashSale[i].carPointType, true);
				break;
			case GiftType.TechnologyPoint:
				PlayerPossessData.AddTechnologyPoints(list_FlashSale[i].technologyPointType, list_FlashSale[i].technologyPointNum);
				break;
			default:
				break;
			}
		}
	}

	//---------------------------------------------------------------
	public static void PurchaseFlashSale(int flashSaleID)
	{
		// Offer IDs 1 to 3 bill SKU slots 6 to 8, after the six slots ShopManage uses for diamond
		// packs; for example, ID 2 bills coinSkus[7].
		Platform.Billing(Platform.coinSkus[flashSaleID - 1 + 6]);
	}

	public static void OnPurchaseFlashSaleSuccessListener(string stuID)
	{
		Debug.Log("OnPurchaseFlashSaleSuccessListener  " + stuID);
		// The SKU alone picks the bundle and the number sent to listeners, whatever the current
		// index. Rewards are granted before listeners run, and the offer advances last; an
		// unmatched SKU does nothing.
		if(stuID.Equals(Platform.coinSkus[6]))
		{
			GetFlashSaleReward(FlashSaleData.firstFlashSale);

			if(OnPurchaseFlashSale != null)
			{
				OnPurchaseFlashSale.Invoke(1);
			}

			RefreshFlashSale();
		}
		else if(stuID.Equals(Platform.coinSkus[7]))
		{
			GetFlashSaleReward(FlashSaleData.secondFlashSale);

			if(OnPurchaseFlashSale != null)
			{
				OnPurchaseFlashSale.Invoke(2);
			}

			RefreshFlashSale();
		}
		else if(stuID.Equals(Platform.coinSkus[8]))
		{
			GetFlashSaleReward(FlashSaleData.thirdFlashSale);

			if(OnPurchaseFlashSale != null)
			{
				OnPurchaseFlashSale.Invoke(3);
			}

			RefreshFlashSale();
		}
	}

	//----------------------------------------------------------------------------------
	private static System.Action OnRefreshFlashSale;
	public static void RegisterOnRefreshFlashSaleListener(System.Action listener)
	{
		OnRefreshFlashSale += listener;
	}
	public static void UnRegisterOnRefreshFlashSaleListener(System.Action listener)
	{
		OnRefreshFlashSale -= listener;
	}

	//----------------------------------------------------------------------------------
	public static IntDelegate OnPurchaseFlashSale;
	public static void RegisterOnPurchaseFlashSaleListener(IntDelegate listener)
	{
		OnPurchaseFlashSale += listener;
	}
	public static void UnRegisterOnPurchaseFlashSaleListener(IntDelegate listener)
	{
		OnPurchaseFlashSale -= listener;
	}
}
