/*
 * Names of the view analytics events, by the index FlurryControl passes: more games tapped, a daily
 * bonus taken, an ad shown.
 */

/// <summary>
/// Flurry 界面事件
/// </summary>
public enum FlurryViewNameID
{
	MoreGame_Click = 0,
	Daily_Bonus = 1,
	Ads_Show = 2,
}
