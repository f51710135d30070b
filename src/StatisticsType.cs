/*
 * Holds completion tests for statistics-based goals, each comparing a current value with a target.
 * Every test is inclusive, so reaching the target exactly counts as complete. Most compare the
 * floats directly, three truncate both values to int first, and the driving-time test scales its
 * target.
 */
using UnityEngine;

public static class StatisticsType
{
	/// <summary>
	/// Returns true once currentValue is at least targetValue; for example, 5 against 5 is
	/// complete.
	/// </summary>
	public static bool StayAirTime_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	public static bool MaxSpeed_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	
	public static bool HitFireHydrant_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	public static bool HitTelegraphPole_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	public static bool PowerUpgrade_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	public static bool ControlUpgrade_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	public static bool BrakeUpgrade_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	public static bool AcquireTreasureBox_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	public static bool GoldNum_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	
	public static bool CloseAssist_120KMP_Time_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}

	
	#region 关都已解锁完成情况
	#region 破坏都完成情况
	public static bool CompleteDestrution_CheckCompleteState (float targetValue, float currentValue)
	{
		// Both sides are truncated toward zero. Target 3 with current 2.9 gives 2 >= 3, not
		// complete; target 2.5 with current 2.0 gives 2 >= 2, complete.
		if ((int)currentValue >= (int)targetValue) {
			return true;
		}
		return false;
	}
	#endregion


	#region 不违规都完成情况
	public static bool CompleteSafeDriving_CheckCompleteState (float targetValue, float currentValue)
	{
		if ((int)currentValue >= (int)targetValue) {
			return true;
		}
		return false;
	}
	#endregion


	#region 竞速赛都完成情况
	public static bool CompleteTrial_CheckCompleteState (float targetValue, float currentValue)
	{
		if ((int)currentValue >= (int)targetValue) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike the other tests in this region, compares the raw floats without truncation.
	/// </summary>
	public static bool InTrialUseTrailer_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	#endregion
	#endregion
	
	
	public static bool PossessCarNumber_CheckCompleteState (float targetValue, float currentValue)
	{
		if (currentValue >= targetValue) {
			return true;
		}
		return false;
	}
	
	
	public static bool DrivingTime_CheckCompleteState (float targetValue, float currentValue)
	{
		// The target is multiplied by 3600 (60·60), so a target of 2 needs a current value of at
		// least 7200.
		if (currentValue >= targetValue * 60f * 60f) {
			return true;
		}
		return false;
	}
}
