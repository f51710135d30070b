/*
 * Names the graphics memory tiers as Quality values, so a tier compares with
 * QuailtyManage.GetGMemoryQuality(): below 360 MB is Low or worse, below 600 MB Medium or worse.
 */

/// <summary>
/// 显存等级
/// </summary>
public static class MemoryQuailty
{
	public const Quality FourGMemory = Quality.Low;

	public const Quality SixGMemory = Quality.Medium;
}
