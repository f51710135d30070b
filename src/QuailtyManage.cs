using UnityEngine;
/// <summary>
/// Quailty manage.
/// </summary>
public static class QuailtyManage {
	private static Quality GMemoryQuality;
	
	private static Quality CMemoryQuality = Quality.NULL;
	
	/// <summary>
	/// Gets the C memory quality.
	/// </summary>
	/// <returns>The C memory quality.</returns>
	public static Quality GetCMemoryQuality()
	{
		if (CMemoryQuality == Quality.NULL) {
			int memorySize = SystemInfo.systemMemorySize;
			
			if (memorySize < 500) {
				CMemoryQuality = Quality.Worst;	
			} else if (memorySize < 1000) {
				CMemoryQuality = Quality.Low;	
			} else if (memorySize < 2000) {
				CMemoryQuality = Quality.Medium;	
			} else {
				CMemoryQuality = Quality.High;	
			}
		}
		return CMemoryQuality;
	}
	
	/// <summary>
	/// Gets the GM emory quality.
	/// </summary>
	/// <returns>The GM emory quality.</returns>
	public static Quality GetGMemoryQuality()
	{
		if (GMemoryQuality == Quality.NULL) {
			int memorySize = SystemInfo.graphicsMemorySize;
			
			if (memorySize < 240) {
				GMemoryQuality = Quality.Worst;	
			} else if (memorySize < 360) {
				GMemoryQuality = Quality.Low;	
			} else if (memorySize < 600) {
				GMemoryQuality = Quality.Medium;	
			} else {
				GMemoryQuality = Quality.High;	
			}
		}
		return GMemoryQuality;
	}
}
