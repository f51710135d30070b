/*
 * Whether a traffic light lets cars through: OFF shows red and closes the road, ON shows green.
 */

/// <summary>
/// 道路当前状态
/// </summary>
public enum RoadCurrentState
{
	OFF,
	ON,
}
