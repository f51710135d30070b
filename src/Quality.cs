/*
 * Quality tiers that QuailtyManage gives a device from its memory, ordered from least to most.
 * NULL (0) means not yet measured.
 */

/// <summary>
/// 画质等级
/// </summary>
public enum Quality
{
	NULL = 0,
	Worst,
	Low,
	Medium,
	High,
}
