/*
 * Names of the flash-sale (limited time offer) analytics events, by the index FlurryControl passes:
 * shown, buy tapped, bought.
 */

/// <summary>
/// Flurry 限时促销事件
/// </summary>
public enum FlurryLTONameID
{
	LTO_Show = 0,
	LTO_Buy = 1,
	LTO_Success = 2,
}
