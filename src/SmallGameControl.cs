/*
 * Static hub for the small games. SmallGameEntrance chooses the current SmallGameIndivid, and its
 * SmallGameInfoStruct becomes the shared record. SmallGameStart or SmallGameRestart hides all
 * entrances, installs the entity and zeroes the run counters; SmallGameFinish restores the
 * entrances, uninstalls the entity and saves the best result to PlayerPrefs. During play, triggers
 * add score, hits and cross times, and the info record keeps the best values. Listeners hear of
 * enter, start, complete and settlement through static delegates.
 */
using UnityEngine;
using System;

public enum SmallGameType
{
	Destruction,
	Trial,
	SafeDriving,
}

[Serializable]
public class SmallGameInfoStruct
{
	/// <summary>
	/// Holds the settings and best record for one level. It is edited on each SmallGameIndivid and
	/// shared by reference once it becomes the current info.
	/// </summary>
	public string smallGameName = "Destruction";
	public SmallGameType smallGameType = SmallGameType.Destruction;
	public int smallGameLevel = 1;
	public string smallGameTypeInfo = string.Empty;
	public float limitTime = 60f;
	public int requirementCount = 30;
	public int rewardGoldNum = 1000;

	// record
	public int PlayerScore;
	/// <summary>
	/// Starts at float.MaxValue so any real time is smaller and becomes the best; a lower time is
	/// better.
	/// </summary>
	public float PlayerCrossTime = float.MaxValue;
	public int SafeDrivingMaxToHitTimes = 10;

	// position
	public Transform tranSmallCarPosition;
	public Transform tranCurrentCarPosition;
}

public class SmallGameControl : Singleton<SmallGameControl>
{
	public delegate void SmallGameInfoDelegate(SmallGameInfoStruct smallGameInfoStruct);

	//当前小游戏分数
	private static int currentScore;
	/// <summary>
	/// Adds to the run score and offers the total as a new best, so a current info record must
	/// already be set through SetCurrentSmallGameIndivid.
	/// </summary>
	public static void AddSmallGameCurrentScore(int addScore)
	{
		currentScore += addScore;
		SetScore(currentScore);
	}

	public static void ReturnToZeroCurrentScore()
	{
		currentScore = 0;
	}

	public static int GetCurrentScore()
	{
		return currentScore;
	}

	//---------------------------------------
	public static void SetScore(int score)
	{
		// Keeps the larger of the stored best and the new score; for example, best 12 and score 9
		// leaves 12.
		currentSmallGameInfo.PlayerScore = (currentSmallGameInfo.PlayerScore > score ? currentSmallGameInfo.PlayerScore : score);
	}
	public static int GetPlayerScore()
	{
		return currentSmallGameInfo.PlayerScore;
	}

	//---------------------------------------
	private static float currentPlayerCrossTime = float.MaxValue;
	public static void ReturnToMaxPlayerCrossTime()
	{
		currentPlayerCrossTime = float.MaxValue;
	}
	public static void SetCurrentPlayerCrossTime(float time)
	{
		currentPlayerCrossTime = time;
		SetPlayerCrossTime(currentPlayerCrossTime);
	}
	public static float GetCurrentPlayerCrossTime()
	{
		return currentPlayerCrossTime;
	}

	//---通过时间
	public static void SetPlayerCrossTime(float _TrialCrossTime)
	{
		// Keeps the smaller time; for example, stored 45.2 and new 50 leaves 45.2, while the
		// float.MaxValue default is replaced by any time.
		currentSmallGameInfo.PlayerCrossTime = (currentSmallGameInfo.PlayerCrossTime > _TrialCrossTime ? _TrialCrossTime : currentSmallGameInfo.PlayerCrossTime);
	}
	public static float GetPlayerCrossTime()
	{
		return currentSmallGameInfo.PlayerCrossTime;
	}

	//---------------------------------------
	//当前小游戏撞击次数
	private static int currentMaxToHitTimes;
	
	private static void ReturnToZeroMaxToHitTimes()
	{
		currentMaxToHitTimes = 0;
	}
	
	public static void AddToHitTimes()
	{
		currentMaxToHitTimes++;
	}

	public static int GetRemainToHitTimes()
	{
		// Remaining hits are the budget minus the hits so far, clamped to 0..budget; for example,
		// a budget of 10 and 12 hits gives 0.
		return Mathf.Clamp(currentSmallGameInfo.SafeDrivingMaxToHitTimes - currentMaxToHitTimes, 0, currentSmallGameInfo.SafeDrivingMaxToHitTimes);
	}

	//---------------------------------------
	public static int GetSafeDrivingMaxToHitTimes()
	{
		if(currentSmallGameInfo != null)
		{
			return currentSmallGameInfo.SafeDrivingMaxToHitTimes;
		}
		
		return 0;
	}

	//---------------------------------------
	private static SmallGameIndivid[] list_SmallGameIndivids;
	private static SmallGameIndivid currentSmallGameIndivid;
	private static SmallGameInfoStruct currentSmallGameInfo;

	public static void SetCurrentSmallGameIndivid(SmallGameIndivid newSmallGameIndivid)
	{
		// Selecting a game also loads its saved best into the shared record, replacing PlayerScore
		// or PlayerCrossTime with the stored value or the default.
		currentSmallGameIndivid = newSmallGameIndivid;
		currentSmallGameInfo = newSmallGameIndivid.smallGameInfoStruct;
		
		ReadSmallGameData();
	}

	public static SmallGameInfoStruct GetCurrentSmallGameInfo()
	{
		return currentSmallGameInfo;
	}

	//---------------------------------------
	public static TrialPlayerPathPionts GetCurrentTrialPlayerPathPionts()
	{
		// Reads the entity's assigned field, unlike SetCurrentTrialPlayerPathPionts, which
		// searches the individ's children.
		return currentSmallGameIndivid.m_entity.trialPlayerPathPionts;
	}

	//---------------------------------------
	public static AISafeDriving GetCurrentAISafeDriving()
	{
		return currentSmallGameIndivid.m_entity.aiSafeDriving;
	}

	//---------------------------------------
	public static void SetCurrentTrialPlayerPathPionts(int currentPathPionts)
	{
		TrialPlayerPathPionts trialPlayerPathPionts = currentSmallGameIndivid.transform.GetComponentInChildren<TrialPlayerPathPionts>();
		if(null != trialPlayerPathPionts)
		{
			trialPlayerPathPionts.OpenNextPathPoints(currentPathPionts);
		}
	}

	//---------------------------------------
	public static TrialCameraPathPionts GetCurrentTrialCameraPathPionts()
	{
		if(null != currentSmallGameIndivid)
		{
			return currentSmallGameIndivid.transform.GetComponentInChildren<TrialCameraPathPionts>();
		}
		
		return null;
	}

	//---------------------------------------
	public static void RegisterOnSmallGameSettlementListener(Action listener)
	{
		OnSmallGameSettlement += listener;
	}
	public static void UnRegisterOnSmallGameSettlementListener(Action listener)
	{
		OnSmallGameSettlement -= listener;
	}

	//---------------------------------------
	public static void RegisterOnSmallGameEnterListener(SmallGameInfoDelegate listener)
	{
		OnSmallGameEnter += listener;
	}
	public static void UnRegisterOnSmallGameEnterListener(SmallGameInfoDelegate listener)
	{
		OnSmallGameEnter -= listener;
	}

	public static void RegisterOnSmallGameStartListener(SmallGameInfoDelegate listener)
	{
		OnSmallGameStart += listener;
	}
	public static void UnRegisterOnSmallGameStartListener(SmallGameInfoDelegate listener)
	{
		OnSmallGameStart -= listener;
	}

	public static void RegisterOnSmallGameCompleteListener(SmallGameInfoDelegate listener)
	{
		OnSmallGameComplete += listener;
	}
	public static void UnRegisterOnSmallGameCompleteListener(SmallGameInfoDelegate listener)
	{
		OnSmallGameComplete -= listener;
	}

	public static void Implement_OnSmallGameEnter()
	{
		if (OnSmallGameEnter != null)
		{
			OnSmallGameEnter.Invoke(currentSmallGameInfo);
		}
	}
	public static void Implement_OnSmallGameStart()
	{
		if (OnSmallGameStart != null)
		{
			OnSmallGameStart.Invoke(currentSmallGameInfo);
		}
	}
	public static void Implement_OnSmallGameComplete()
	{
		if (OnSmallGameComplete != null)
		{
			OnSmallGameComplete.Invoke(currentSmallGameInfo);
		}
	}
	public static void Implement_OnSmallGameSettlement()
	{
		if (OnSmallGameSettlement != null)
		{
			OnSmallGameSettlement.Invoke();
		}
	}

	//--------------------------------------------
	private static void SaveSmallGameData()
	{
		if(null == currentSmallGameInfo)
		{
			return;
		}

		// The key is the type name followed by the level; for example, Destruction level 2 gives
		// "Destruction2". Destruction saves an int score and the other types save a float time.
		string smallGameSaveKey = string.Empty + currentSmallGameInfo.smallGameType + currentSmallGameInfo.smallGameLevel;

		switch(currentSmallGameInfo.smallGameType)
		{
		case SmallGameType.Destruction:
			PlayerPrefs.SetInt(smallGameSaveKey, (currentSmallGameInfo.PlayerScore));
			break;
		case SmallGameType.Trial:
			PlayerPrefs.SetFloat(smallGameSaveKey, currentSmallGameInfo.PlayerCrossTime);
			break;
		case SmallGameType.SafeDriving:
			PlayerPrefs.SetFloat(smallGameSaveKey, currentSmallGameInfo.PlayerCrossTime);
			break;
		default:
			Debug.Log("SmallGameControl SaveSmallGameData !!!");
			break;
		}
	}
	
	private static void ReadSmallGameData()
	{
		// Missing keys give 0 for a score and float.MaxValue for a time, the same "no record"
		// values that the struct starts with.
		if(null == currentSmallGameInfo)
		{
			return;
		}

		string smallGameSaveKey = string.Empty + currentSmallGameInfo.smallGameType + currentSmallGameInfo.smallGameLevel;

		switch(currentSmallGameInfo.smallGameType)
		{
		case SmallGameType.Destruction:
			currentSmallGameInfo.PlayerScore = PlayerPrefs.GetInt(smallGameSaveKey, 0);
			break;
		case SmallGameType.Trial:
			currentSmallGameInfo.PlayerCrossTime = PlayerPrefs.GetFloat(smallGameSaveKey, float.MaxValue);
			break;
		case SmallGameType.SafeDriving:
			currentSmallGameInfo.PlayerCrossTime = PlayerPrefs.GetFloat(smallGameSaveKey, float.MaxValue);
			break;
		default:
			Debug.Log("SmallGameControl ReadSmallGameData !!!");
			break;
		}
	}

	public static void SmallGameStart()
	{
		// This needs Awake to have filled list_SmallGameIndivids and a current individ to be
		// chosen. The counters reset after the entity is installed, and the best values in the
		// info record are kept.
		int individCount = list_SmallGameIndivids.Length;
		for (int i = 0; i < individCount; i++)
		{
			list_SmallGameIndivids[i].setActiveEntrance(false);
		}
		
		currentSmallGameIndivid.InstallEntity();

		ReturnToZeroCurrentScore();
		ReturnToMaxPlayerCrossTime();
		ReturnToZeroMaxToHitTimes();
	}

	public static void SmallGameRestart()
	{
		// Performs the same steps as SmallGameStart.
		int individCount = list_SmallGameIndivids.Length;
		for (int i = 0; i < individCount; i++)
		{
			list_SmallGameIndivids[i].setActiveEntrance(false);
		}

		currentSmallGameIndivid.InstallEntity();

		ReturnToZeroCurrentScore();
		ReturnToMaxPlayerCrossTime();
		ReturnToZeroMaxToHitTimes();
	}

	public static void SmallGameFinish()
	{
		// Best results reach PlayerPrefs only when this runs.
		int individCount = list_SmallGameIndivids.Length;
		for (int i = 0; i < individCount; i++)
		{
			list_SmallGameIndivids[i].setActiveEntrance(true);
		}

		currentSmallGameIndivid.UninstallEntity();
		SaveSmallGameData();
	}

	void Awake()
	{
		// Collects the SmallGameIndivid components under this object that are active at this
		// moment; Start, Restart and Finish iterate this list.
		list_SmallGameIndivids = gameObject.GetComponentsInChildren<SmallGameIndivid>();
	}

	private static Action OnSmallGameSettlement;
	private static SmallGameInfoDelegate OnSmallGameEnter;
	private static SmallGameInfoDelegate OnSmallGameStart;
	private static SmallGameInfoDelegate OnSmallGameComplete;

	//---------------------------------------------
	public static bool EvaluateCurrentSmallGame()
	{
		bool EvaluateResult = false;
		
		// Destruction passes when this run's score reaches requirementCount (30 of 30 passes, 29
		// fails). Trial always passes. SafeDriving passes while at least one hit remains.
		switch(GetCurrentSmallGameInfo().smallGameType)
		{
		case SmallGameType.Destruction:
			if(GetCurrentScore() >= GetCurrentSmallGameInfo().requirementCount)
			{
				EvaluateResult = true;
			}
			else
			{
				EvaluateResult = false;
			}
			break;
		case SmallGameType.Trial:
			EvaluateResult = true;
			break;
		case SmallGameType.SafeDriving:
			if(GetRemainToHitTimes() > 0)
			{
				EvaluateResult = true;
			}
			else
			{
				EvaluateResult = false;
			}
			break;
		}
		
		return EvaluateResult;
	}
	
	public static void GetSmallGameReward()
	{
		// Destruction pays rewardGoldNum per point of the current run, for example 1000 × 25 =
		// 25000 gold; the other types pay rewardGoldNum once.
		if(currentSmallGameInfo.smallGameType == SmallGameType.Destruction)
		{
			PlayerPossessData.AddMoneyNum(MoneyType.Gold, GetCurrentSmallGameInfo().rewardGoldNum * GetCurrentScore());
		}
		else
		{
			PlayerPossessData.AddMoneyNum(MoneyType.Gold, GetCurrentSmallGameInfo().rewardGoldNum);
		}
	}
}
