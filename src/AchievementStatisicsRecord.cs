/*
 * Holds the persistent achievement statistics, one static field per value, loaded from PlayerPrefs
 * by Init. Add methods add a positive amount and Set methods keep only a larger value. Every
 * change is written back to PlayerPrefs at once and then forwarded to
 * AchievementManage.RecordAchievementStatistics, unless that statistic's achievement is already
 * complete. The checker components in the other files call these methods from their event handlers
 * and Update loops, and the Get methods expose the cached values.
 */
using UnityEngine;

/******************************************************
 * 成就記錄, 字段累加等只記一次
 * 暫存用於跨場景 有暫存記錄着場景內的變化
 * **************************************************** */
public static class AchievementStatisicsRecord
{
	//暫存
	private static int stayAirTime;
	private static int maxSpeed;
	private static int hitFireHydrantNum;
	private static int hitTelegraphPoleNum;
	private static int powerUpgradeNum;
	private static int controlUpgradeNum;
	private static int brakeUpgradeNum;
	private static int acquireTreasureBoxNum;
	private static int achievementGoldNum;	//金錢餘額記錄
	private static int closeAssist_120KMP_Time;
	private static int completeDestrutionNum;
	private static int completeSafeDrivingNum;
	private static int completeTrialNum;
	private static int inTrialUseTrailerNum;
	/// <summary>
	/// Stored in seconds; GetDrivingTime converts it to whole hours.
	/// </summary>
	private static int drivingTime;	
	
	/// <summary>
	/// Starts at 1 rather than 0, and Init uses this value as the fallback when the
	/// POSSESSCARNUMBER key is absent. A fresh save therefore reports one owned car.
	/// </summary>
	private static int possessCarNumber = 1;
	
	#region 初始化
	/// <summary>
	/// 初始化, 從本地數據接收數據
	/// </summary>
	public static void Init()
	{
		// Init must run before any Add or Set call, because until then the fields hold their
		// initial values and the first write overwrites the saved key. For example, a saved 5
		// followed by AddHitFireHydrantNum(1) would be stored as 1.
		stayAirTime = PlayerPrefs.GetInt("STAYAIRTIME", 0);
		maxSpeed = PlayerPrefs.GetInt("MAXSPEED", 0);
		hitFireHydrantNum = PlayerPrefs.GetInt("HITFIREHYDRANTNUM", 0);
		hitTelegraphPoleNum = PlayerPrefs.GetInt("HITTELEGRAPHPOLENUM", 0);
		powerUpgradeNum = PlayerPrefs.GetInt("POWERUPGRADENUM", 0);
		controlUpgradeNum = PlayerPrefs.GetInt("CONTROLUPGRADENUM", 0);
		brakeUpgradeNum = PlayerPrefs.GetInt("BRAKEUPGRADENUM", 0);
		acquireTreasureBoxNum = PlayerPrefs.GetInt("ACQUIRETREASUREBOXNUM", 0);
		achievementGoldNum = PlayerPrefs.GetInt("ACHIEVEMENTGOLDNUM", 0);
		closeAssist_120KMP_Time = PlayerPrefs.GetInt("CLOSEASSIST_120KMP_TIME", 0);
		completeDestrutionNum = PlayerPrefs.GetInt("COMPLETEDESTRUTIONNUM", 0);
		completeSafeDrivingNum = PlayerPrefs.GetInt("COMPLETESAFEDRIVINGNUM", 0);
		completeTrialNum = PlayerPrefs.GetInt("COMPLETETRIALNUM", 0);
		inTrialUseTrailerNum = PlayerPrefs.GetInt("INTRIALUSETRAILERNUM", 0);
		
		possessCarNumber = PlayerPrefs.GetInt("POSSESSCARNUMBER", possessCarNumber);
		
		drivingTime = PlayerPrefs.GetInt("DRIVINGTIME", 0);
	}
	#endregion

	#region  記錄成就
	/// <summary>
	/// 記錄成就
	/// </summary>
	private static void RecordAchievement(AchievementStatisticsType statisticsType, float currentValue)
	{
		// Every statistic update goes through this one call. The value passed is always the new
		// running total or best value, never the increment.
		AchievementManage.RecordAchievementStatistics(statisticsType, currentValue);
	}
	#endregion

	#region 累加字段
	#region  ・獎勵撞到多少次
	/// <summary>
	/// ・獎勵撞到多少次
	/// </summary>
	public static void AddHitFireHydrantNum(int addHitFireHydrantNum = 1)
	{
		// Zero or negative amounts are ignored entirely, with no save and no report. The same
		// guard appears in every Add method that takes an amount.
		if (addHitFireHydrantNum <= 0) {
			return;
		}
		
		hitFireHydrantNum += addHitFireHydrantNum;
		// The new total is saved before the completion check, so the count keeps growing in
		// PlayerPrefs even after the achievement is complete.
		PlayerPrefs.SetInt("HITFIREHYDRANTNUM", hitFireHydrantNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.HitFireHydrant)) {
			RecordAchievement(AchievementStatisticsType.HitFireHydrant, hitFireHydrantNum);
		}
	}
	#endregion

	#region  ・騰空飛行多少時間
	/// <summary>
	/// ・騰空飛行多少時間
	/// </summary>
	public static void SetStayAirTime(float _stayAirTime)
	{
		// Only a longer flight than the stored best is kept. The float is truncated, so 4.7
		// seconds is stored and reported as 4.
		if (stayAirTime < _stayAirTime) {
			stayAirTime = (int)_stayAirTime;
			PlayerPrefs.SetInt("STAYAIRTIME", stayAirTime);
			
			//UnLock 的成就狀態不進行紀錄
			if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.StayAirTime)) {
				RecordAchievement(AchievementStatisticsType.StayAirTime, stayAirTime);
			}
		}
	}
	#endregion
	
	#region  ・達到多少最大速度
	/// <summary>
	///  ・達到多少最大速度
	/// </summary>
	public static void SetMaxSpeed(float _maxSpeed)
	{
		// Keeps the highest speed seen, truncated to an integer. A best of 130 is replaced by
		// 131.6 as 131, while 129.9 leaves it unchanged.
		if (maxSpeed < _maxSpeed) {
			maxSpeed = (int)_maxSpeed;
			PlayerPrefs.SetInt("MAXSPEED", maxSpeed);
			
			//UnLock 的成就狀態不進行紀錄
			if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.MaxSpeed)) {
				RecordAchievement(AchievementStatisticsType.MaxSpeed, maxSpeed);
			}
		}
	}
	#endregion
	
	#region  ・撞到多少路燈
	/// <summary>
	/// ・撞到多少路燈
	/// </summary>
	public static void AddHitTelegraphPoleNum(int addHitTelegraphPoleNum = 1)
	{
		if (addHitTelegraphPoleNum <= 0) {
			return;
		}
		
		// A hit that arrives after the statistic is complete still raises and saves the count;
		// only the report is skipped.
		hitTelegraphPoleNum += addHitTelegraphPoleNum;
		PlayerPrefs.SetInt("HITTELEGRAPHPOLENUM", hitTelegraphPoleNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.HitTelegraphPole)) {
			RecordAchievement(AchievementStatisticsType.HitTelegraphPole, hitTelegraphPoleNum);
        }
	}
	#endregion
	
	#region  ・動力系統升級
	/// <summary>
	/// ・動力系統升級
	/// </summary>
	public static void AddPowerUpgradeNum(int addPowerUpgradeNum = 1)
	{
		if (addPowerUpgradeNum <= 0) {
			return;
		}
		
		// CarSystemUpgrade calls this with 1 for each Power level-up. The control and brake
		// methods below follow the same add, save and report steps.
		powerUpgradeNum += addPowerUpgradeNum;
		PlayerPrefs.SetInt("POWERUPGRADENUM", powerUpgradeNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.PowerUpgrade)) {
			RecordAchievement(AchievementStatisticsType.PowerUpgrade, powerUpgradeNum);
		}
	}
	#endregion
	
	#region  ・控制系統升級
	/// <summary>
	/// ・控制系統升級
	/// </summary>
	public static void AddControlUpgradeNum(int addControlUpgradeNum = 1)
	{
		if (addControlUpgradeNum <= 0) {
			return;
		}
		
		controlUpgradeNum += addControlUpgradeNum;
		PlayerPrefs.SetInt("CONTROLUPGRADENUM", controlUpgradeNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.ControlUpgrade)) {
			RecordAchievement(AchievementStatisticsType.ControlUpgrade, controlUpgradeNum);
		}
	}
	#endregion
	
	#region ・制動系統升級
	/// <summary>
	/// ・制動系統升級
	/// </summary>
	public static void AddBrakeUpgradeNum(int addBrakeUpgradeNum = 1)
	{
		if (addBrakeUpgradeNum <= 0) {
			return;
		}
		
		brakeUpgradeNum += addBrakeUpgradeNum;
		PlayerPrefs.SetInt("BRAKEUPGRADENUM", brakeUpgradeNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.BrakeUpgrade)) {
			RecordAchievement(AchievementStatisticsType.BrakeUpgrade, brakeUpgradeNum);
		}
	}
	#endregion
	
	#region  ・獲得多少個寶箱
	/// <summary>
	/// 獲得獎勵的場合調用，何時撿取道具由撿取腳本完成
	/// ・獲得多少個寶箱
	/// </summary>
	public static void AddAcquireTreasureBoxNum(int addAcquireTreasureBoxNum = 1)
	{
		if (addAcquireTreasureBoxNum <= 0) {
			return;
		}
		
		// Called once per box by AcquireTreasureBox. A larger amount adds all of it with one save
		// and one report.
		acquireTreasureBoxNum += addAcquireTreasureBoxNum;
		PlayerPrefs.SetInt("ACQUIRETREASUREBOXNUM", acquireTreasureBoxNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.AcquireTreasureBox)) {
			RecordAchievement(AchievementStatisticsType.AcquireTreasureBox, acquireTreasureBoxNum);
		}
	}
	#endregion
	
	#region  ・金錢餘額多少
	/// <summary>
	///  ・金錢餘額多少
	/// </summary>
	public static void SetAchievementGoldNum(int _achievementGoldNum = 0)
	{
		// A high-water mark rather than a running balance: spending gold never lowers it. A
		// balance that drops from 500 to 200 keeps 500 recorded.
		if (achievementGoldNum < _achievementGoldNum) {
			achievementGoldNum = _achievementGoldNum;
			PlayerPrefs.SetInt("ACHIEVEMENTGOLDNUM", achievementGoldNum);
			
			//UnLock 的成就狀態不進行紀錄
			if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.GoldNum)) {
				RecordAchievement(AchievementStatisticsType.GoldNum, achievementGoldNum);
			}
		}
	}
	#endregion
	
	#region ・關閉輔助在120KM/H持續行駛多久
	/// <summary>
	/// ・關閉輔助在120KM/H持續行駛多久
	/// </summary>
	public static void setCloseAssist_120KMP_Time(int _closeAssist_120KMP_Time)
	{
		// Keeps the longest unbroken stretch. The caller already compares against
		// GetCloseAssist_120KMP_Time, and this comparison means a shorter value never overwrites a
		// longer one.
		if (closeAssist_120KMP_Time < _closeAssist_120KMP_Time) {
			closeAssist_120KMP_Time = _closeAssist_120KMP_Time;
			PlayerPrefs.SetInt("CLOSEASSIST_120KMP_TIME", closeAssist_120KMP_Time);
			
			//UnLock 的成就狀態不進行紀錄
			if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.CloseAssist_120KMP_Time)) {
				RecordAchievement(AchievementStatisticsType.CloseAssist_120KMP_Time, closeAssist_120KMP_Time);
			}
		}
	}
	#endregion
	
	#region  ・破壞模式過關多少
	/// <summary>
	/// ・破壞模式過關多少
	/// </summary>
	public static void AddCompleteDestrutionNum()
	{
		// There is no amount parameter and no guard, so each call adds exactly one.
		// CompleteSmallGame calls this only on the first win of each destruction level.
		completeDestrutionNum ++;
		PlayerPrefs.SetInt("COMPLETEDESTRUTIONNUM", completeDestrutionNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.CompleteDestrution)) {
			RecordAchievement(AchievementStatisticsType.CompleteDestrution, completeDestrutionNum);
		}
	}
	#endregion
	
	#region  ・安全模式過關多少
	/// <summary>
	/// ・安全模式過關多少
	/// </summary>
	public static void AddCompleteSafeDrivingNum()
	{
		// Same one-per-call rule as the destruction count, driven by first wins of safe-driving
		// levels.
		completeSafeDrivingNum ++;
		PlayerPrefs.SetInt("COMPLETESAFEDRIVINGNUM", completeSafeDrivingNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.CompleteSafeDriving)) {
			RecordAchievement(AchievementStatisticsType.CompleteSafeDriving, completeSafeDrivingNum);
		}
	}
	#endregion
	
	#region  ・試玩模式過關多少
	/// <summary>
	/// ・試玩模式過關多少
	/// </summary>
	public static void AddCompleteTrialNum()
	{
		// Same one-per-call rule, driven by first wins of trial levels.
		completeTrialNum ++;
		PlayerPrefs.SetInt("COMPLETETRIALNUM", completeTrialNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.CompleteTrial)) {
			RecordAchievement(AchievementStatisticsType.CompleteTrial, completeTrialNum);
		}
	}
	#endregion
	
	#region  ・試玩中曾經用過改造車多少次
	/// <summary>
	/// 試玩關卡獲取拖車是的場合調用
	/// ・試玩中曾經用過改造車多少次
	/// </summary>
	public static void AddInTrialUseTrailerNum(int addInTrialUseTrailerNum = 1)
	{
		if (addInTrialUseTrailerNum <= 0) {
			return;
		}
		
		// Incremented by one for each trial-trailer event that InTrialUseTrailer receives.
		inTrialUseTrailerNum += addInTrialUseTrailerNum;
		PlayerPrefs.SetInt("INTRIALUSETRAILERNUM", inTrialUseTrailerNum);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.InTrialUseTrailer)) {
			RecordAchievement(AchievementStatisticsType.InTrialUseTrailer, inTrialUseTrailerNum);
		}
	}
	#endregion
	
	#region  ・擁有多少魅力修改車數目
	/// <summary>
	/// ・擁有多少魅力修改車數目
	/// </summary>
	public static void AddPossessCarNumber(int addPossessCarNumber = 1)
	{
		if (addPossessCarNumber <= 0) {
			return;
		}
		
		// Adds onto the starting value of 1, so after two purchases on a fresh save the total is
		// 3.
		possessCarNumber += addPossessCarNumber;
		PlayerPrefs.SetInt("POSSESSCARNUMBER", possessCarNumber);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.PossessCarNumber)) {
			RecordAchievement(AchievementStatisticsType.PossessCarNumber, possessCarNumber);
		}
	}
	#endregion
	
	#region  ・累計在魅力修改車上駕駛多久
	/// <summary>
	/// ・累計在魅力修改車上駕駛多久
	/// </summary>
	public static void AddDrivingTime(int addDrivingTime = 0)
	{
		// The default amount of 0 makes a call with no argument do nothing. DrivingTime passes
		// elapsed whole seconds.
		if (addDrivingTime <= 0) {
			return;
		}
		
		// Accumulates seconds and reports that raw second total, while GetDrivingTime returns
		// hours.
		drivingTime += addDrivingTime;
		PlayerPrefs.SetInt("DRIVINGTIME", drivingTime);
		
		//UnLock 的成就狀態不進行紀錄
		if (!AchievementManage.CheckStatisticsCompleteState(AchievementStatisticsType.DrivingTime)) {
			RecordAchievement(AchievementStatisticsType.DrivingTime, drivingTime);
		}
	}
	#endregion
	#endregion
	
	#region 取得字段
	#region  騰空飛行多少時間
	/// <summary>
	/// 騰空飛行多少時間
	/// </summary>
	public static int GetStayAirTime()
	{
		// Getters return the cached fields without touching PlayerPrefs. They reflect the last
		// Init plus any later changes in this session.
		return stayAirTime;
	}
	#endregion
	
	#region  達到多少最大速度
	/// <summary>
	/// 達到多少最大速度
	/// </summary>
	public static int GetMaxSpeed()
	{
		// Returns the stored best as an int, already truncated by SetMaxSpeed.
		return maxSpeed;
	}
	#endregion
	
	#region  擊中獎勵多少次
	/// <summary>
	/// 擊中獎勵多少次
	/// </summary>
	public static int GetHitFireHydrantNum()
	{
		return hitFireHydrantNum;
	}
	#endregion
	
	#region  撞到多少路燈
	/// <summary>
	/// 撞到多少路燈
	/// </summary>
	public static int GetHitTelegraphPoleNum()
	{
		return hitTelegraphPoleNum;
	}
	#endregion
	
	#region  動力系統升級
	/// <summary>
	/// 動力系統升級
	/// </summary>
	public static int GetPowerUpgradeNum()
	{
		return powerUpgradeNum;
	}
	#endregion
	
	#region  控制系統升級
	/// <summary>
	/// 控制系統升級
	/// </summary>
	public static int GetControlUpgradeNum()
	{
		return controlUpgradeNum;
	}
	#endregion
	
	#region  制動系統升級
	/// <summary>
	/// 制動系統升級
	/// </summary>
	public static int GetBrakeUpgradeNum()
	{
		return brakeUpgradeNum;
	}
	#endregion
	
	#region  獲得多少個寶箱
	/// <summary>
	/// 獲得多少個寶箱
	/// </summary>
	public static int GetAcquireTreasureBoxNum()
	{
		return acquireTreasureBoxNum;
	}
	#endregion
	
	#region  金錢餘額多少
	/// <summary>
	/// 金錢餘額多少
	/// </summary>
	public static int GetAchievementGoldNum()
	{
		return achievementGoldNum;
	}
	#endregion
	
	#region  關閉輔助在120KM/H持續行駛多久
	/// <summary>
	/// 關閉輔助在120KM/H持續行駛多久
	/// </summary>
	public static int GetCloseAssist_120KMP_Time()
	{
		// CloseAssist_120KMP_Time reads this every frame at or above 120 to decide whether its
		// current stretch is a new record.
		return closeAssist_120KMP_Time;
	}
	#endregion
	
	#region  破壞模式過關多少
	/// <summary>
	/// 破壞模式過關多少
	/// </summary>
	public static int GetCompleteDestrutionNum()
	{
		return completeDestrutionNum;
	}
	#endregion
	
	#region  安全模式過關多少
	/// <summary>
	/// 安全模式過關多少
	/// </summary>
	public static int GetCompleteSafeDrivingNum()
	{
		return completeSafeDrivingNum;
	}
	#endregion
	
	#region  試玩模式過關多少
	/// <summary>
	/// 試玩模式過關多少
	/// </summary>
	public static int GetCompleteTrialNum()
	{
		return completeTrialNum;
	}
	#endregion
	
	#region  試玩中曾經用過改造車多少次
	/// <summary>
	/// 試玩中曾經用過改造車多少次
	/// </summary>
	public static int GetInTrialUseTrailerNum()
	{
		return inTrialUseTrailerNum;
	}
	#endregion
	
	#region  擁有多少魅力修改車數目
	/// <summary>
	/// 擁有多少魅力修改車數目
	/// </summary>
	public static int GetPossessCarNumber()
	{
		return possessCarNumber;
	}
	#endregion
	
	#region  累計在魅力修改車上駕駛多久
	/// <summary>
	/// 累計在魅力修改車上駕駛多久
	/// </summary>
	public static int GetDrivingTime()
	{
		// Integer division turns stored seconds into whole hours, rounding down: 7199 seconds
		// gives 1 and 7200 gives 2.
		return drivingTime/3600;
	}
	#endregion
	#endregion
}
