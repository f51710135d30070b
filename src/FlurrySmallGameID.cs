/*
 * Names of the small-game analytics events, by the index FlurryControl passes: entered, started,
 * finished, and finished without using the trailer.
 */

/// <summary>
/// Flurry 小游戏事件
/// </summary>
public enum FlurrySmallGameID
{
	Enter_Count = 1,
	Start_Count = 2,
	Finish_Count = 3,
	No_Retry_Count = 4,
}
