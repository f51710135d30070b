/*
 * Titles of the analytics events that FlurryManage records; each title's names are in its own Flurry*NameID.
 */

/// <summary>
/// Flurry 事件标题
/// </summary>
public enum FlurryTitleID
{
	Bonus,
	SmallGame,
	Charge,
	Store,
	LTO,
	View,
	Guide,
}
