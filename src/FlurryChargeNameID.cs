/*
 * Names of the purchase analytics events, by the index FlurryControl passes: a flash-sale package,
 * diamonds, gold.
 */

/// <summary>
/// Flurry 充值事件
/// </summary>
public enum FlurryChargeNameID
{
	Package_Buy = 0,
	Diamond_Buy = 1,
	Glod_Buy = 2,
}
