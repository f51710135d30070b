/*
 * Names of the treasure-box and lucky-draw analytics events, by the index FlurryControl passes.
 */

/// <summary>
/// Flurry 宝箱事件
/// </summary>
public enum FlurryBonusNameID
{
	Get_Box_Count = 0,
	Open_Box_Count = 1,
	Draw_Bonus_Count = 2,
	View_Box_Group = 3,
	Get_Box_Group = 4,
}
