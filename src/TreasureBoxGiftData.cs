/*
 * Static reward tables, one per box grade, that TreasureBoxOpenManage reads when rolling gifts.
 * GiftCounts is the total number of gifts. MoneyCount lists the possible numbers of money gifts,
 * and one entry is picked uniformly. CarPointCount is the chance that each remaining gift is a car
 * point rather than a technology point. m_MoneyType, m_MoneyNum and m_MoneyProbability are
 * parallel arrays indexed together, and every probability array is walked as a running sum. For
 * example, a Green roll of 0.8 passes the sums 0.25, 0.5 and 0.75 and stops below 0.9 at index 3,
 * which gives 600 Gold. PayGiftData feeds the paid open: three car gifts with eight equal weights.
 */
using UnityEngine;

/// <summary>
/// With GiftCounts 5 and MoneyCount {1,2}, a Green box yields 1 or 2 money gifts and then 4 or 3
/// car or technology gifts.
/// </summary>
public static class GreenGiftData{
	//个数
	public static int GiftCounts = 5;
	//金币个数
	public static int[] MoneyCount = new int[]{1,2};
	//汽车个数
	public static float CarPointCount = 0.5f;
	//科技值增加
	public static float TechnologyPointCount = 0.5f;
	//金币类型
	public static MoneyType[] m_MoneyType = new MoneyType[]{MoneyType.Gold,MoneyType.Gold,MoneyType.Gold,MoneyType.Gold,MoneyType.Diamond};
	//金币数额
	public static int[] m_MoneyNum = new int[]{300,400,500,600,60};
	//不同物体的概率
	public static float[] m_MoneyProbability = new float[]{0.25f,0.25f,0.25f,0.15f,0.1f};
	//汽车类型的概率
	public static float[] m_CarsProbability = new float[]{0.15f,0.15f,0.125f,0.125f,0.125f,0.125f,0.1f,0.1f};
	//科技类型的概率
	public static float[] m_TechnologyPointProbability = new float[]{0.33333f,0.33333f,0.33334f};
}

/// <summary>
/// Yellow gives 9 gifts, 2 or 3 of them money, and each of the rest is a car point with chance 0.7.
/// </summary>
public static class YellowGiftData{
	//个数
	public static int GiftCounts = 9;
	//金币个数
	public static int[] MoneyCount = new int[]{2,3};
	//汽车个数
	public static float CarPointCount = 0.7f;
	//科技值增加
	public static float TechnologyPointCount = 0.3f;
	//金币类型
	public static MoneyType[] m_MoneyType = new MoneyType[]{MoneyType.Gold,MoneyType.Gold,MoneyType.Gold,MoneyType.Gold,MoneyType.Diamond};
	//金币数额
	public static int[] m_MoneyNum = new int[]{1000,1200,1400,1600,50};
	//不同物体的概率
	public static float[] m_MoneyProbability = new float[]{0.25f,0.25f,0.25f,0.15f,0.1f};
	//汽车类型的概率
	public static float[] m_CarsProbability = new float[]{0.1f,0.1f,0.125f,0.15f,0.15f,0.15f,0.125f,0.1f};
	//科技类型的概率
	public static float[] m_TechnologyPointProbability = new float[]{0.33333f,0.33333f,0.33334f};
}

/// <summary>
/// Red shares Yellow's split but gives 12 gifts and larger money amounts.
/// </summary>
public static class RedGiftData{
	//个数
	public static int GiftCounts = 12;
	//金币个数
	public static int[] MoneyCount = new int[]{2,3};
	//汽车个数
	public static float CarPointCount = 0.7f;
	//科技值增加
	public static float TechnologyPointCount = 0.3f;
	//金币类型
	public static MoneyType[] m_MoneyType = new MoneyType[]{MoneyType.Gold,MoneyType.Gold,MoneyType.Gold,MoneyType.Gold,MoneyType.Diamond};
	//金币数额
	public static int[] m_MoneyNum = new int[]{3000,3200,3400,3600,120};
	//不同物体的概率
	public static float[] m_MoneyProbability = new float[]{0.25f,0.25f,0.25f,0.15f,0.1f};
	//汽车类型的概率
	public static float[] m_CarsProbability = new float[]{0.1f,0.1f,0.125f,0.125f,0.125f,0.125f,0.15f,0.15f};
	//科技类型的概率
	public static float[] m_TechnologyPointProbability = new float[]{0.33333f,0.33333f,0.33334f};
}

/// <summary>
/// Each of the eight car weights is 0.125, so every car type is equally likely.
/// </summary>
public static class PayGiftData{
	/// <summary>
	/// GetTreasureBoxPayPrice returns this price; the open itself does not charge it.
	/// </summary>
	public static int priceDiamond = 50;
	//汽车个数
	public static int GiftCounts = 3;
	//汽车类型的概率
	public static float[] m_CarsProbability = new float[]{0.125f,0.125f,0.125f,0.125f,0.125f,0.125f,0.125f,0.125f};
}
