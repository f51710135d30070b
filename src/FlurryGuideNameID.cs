/*
 * Names of the tutorial analytics events, by the index FlurryControl passes: a tutorial step done,
 * and buying a second car becoming possible or done.
 */

/// <summary>
/// Flurry 新手引导事件
/// </summary>
public enum FlurryGuideNameID
{
	Process = 1,
	Efficiency = 2,
}
