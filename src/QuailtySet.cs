/*
 * Sets the global anti-aliasing level once per run from the graphics-memory tier: 0 for unknown,
 * worst or low, 2 for medium and 4 for high.
 */
using UnityEngine;
/// <summary>
/// Quailty set.
/// </summary>
public class QuailtySet : MonoBehaviour {
	/// <summary>
	/// Static, so instances in later scenes skip the setting.
	/// </summary>
	public static bool isSetted = false;
		
	private void Awake()
	{
		if (!isSetted) {
			switch (QuailtyManage.GetGMemoryQuality()) {
			case Quality.NULL:
			case Quality.Worst:
			case Quality.Low:
				QualitySettings.antiAliasing = 0;
				break;
			case Quality.Medium:
				QualitySettings.antiAliasing = 2;
				break;
			case Quality.High:
				QualitySettings.antiAliasing = 4;
				break;
			}
			isSetted = true;
		}
	}
}
