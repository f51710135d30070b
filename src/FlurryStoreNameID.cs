/*
 * Names of the car-store analytics events, by the index FlurryControl passes: the three system
 * upgrades and a car purchase.
 */

/// <summary>
/// Flurry 商店事件
/// </summary>
public enum FlurryStoreNameID
{
	Levelup_Power_Purchase = 0,
	Levelup_Brake_Purchase = 1,
	Levelup_Control_Purchase = 2,
	Car_Purchase = 3,
}
