/*
 * Keeps the player's balances in static fields mirrored to PlayerPrefs. These are gold and
 * diamonds, three technology point pools, rating points for each of eight car types, and the
 * chosen steering input. Init must run first to load saved values, and every change rewrites its
 * key at once. Money and rating point changes raise events, while technology point changes raise
 * none.
 */
using UnityEngine;

public static class PlayerPossessData {

	/* 玩家货币持有量:指玩家拥有的货币数量 */
	private static int goldNum = 0;

	private static int diamondNum = 0;


	/* 玩家科技点持有量:指玩家拥有的科技点数 */
	private static int powerPoints = 0;
	
	private static int controlPoints = 0;
	
	private static int brakePoints = 0;

	// 8辆车 分别持有8类评级点数
	public static int CarTypeCount = 8;
	/// <summary>
	/// Car types run from 1 to 8 and are stored at index type - 1. The price and max tables below
	/// use the same order.
	/// </summary>
	private static int[] carTypePoints = new int[CarTypeCount];

	// 各类型的评级点数的兑换价格
	private static int[] carTypePointPrice = new int[]{3,5,8,12,18,22,35,40};
	private static int[] carTypePointMax = new int[]{8,10,15,25,35,50,60,70};

	// 货币数量/类型改变事件
	private static System.Action OnMoneyChange;

	private static System.Action OnCarPointChange;
	
	/* Car Steer */
	private static CarSteerInputType carSteerInputType = CarSteerInputType.UISteerButton;
	
	// 改变Car操控事件
	public static System.Action OnChangeCarSteerInputType;


	// 初始化存档中保存的数据
	public static void Init(){

		// The defaults are the field initial values, so a fresh install starts at zero.
		goldNum = PlayerPrefs.GetInt("GOLDNUM", goldNum);
		diamondNum = PlayerPrefs.GetInt("DIAMONDNUM", diamondNum);
		powerPoints = PlayerPrefs.GetInt("POWERPOINTS", powerPoints);
		controlPoints = PlayerPrefs.GetInt("CONTROLPOINTS", controlPoints);
		brakePoints = PlayerPrefs.GetInt("BRAKEPOINTS", brakePoints);
		carSteerInputType = (CarSteerInputType)PlayerPrefs.GetInt("CARSTEERINPUTTYPE", (int)carSteerInputType);


		for (int i = 0; i < CarTypeCount; i++) {
		
			string str_carTypePoints = "CARTYPEPOINTS" + (i + 1);
			
			carTypePoints [i] = PlayerPrefs.GetInt (str_carTypePoints, 0);

		}
	}


	// 货币数量改变监听方法
	public static void RegisterOnMoneyChangeListener(System.Action listener){
		
		OnMoneyChange += listener;
	}
	
	public static void UnRegisterOnMoneyChangeListener(System.Action listener){ 
		
		OnMoneyChange -= listener;
	}


	public static void RegisterOnCarPointChangeListener(System.Action listener){
		
		OnCarPointChange += listener;
	}
	
	public static void UnRegisterOnCarPointChangeListener(System.Action listener){ 
		
		OnCarPointChange -= listener;
	}
	
	// Car操控改变监听方法
	public static void RegisterOnChangeCarSteerInputTypeListener(System.Action listener){
		
		OnChangeCarSteerInputType += listener;
	}
	
	public static void UnRegisterOnChangeCarSteerInputTypeListener(System.Action listener){ 
		
		OnChangeCarSteerInputType -= listener;
	}
	
	/* 玩家货币持有量:指玩家拥有的货币数量 */
	public static void AddMoneyNum(MoneyType moneyType,int addMoneyNum){
		// Non-positive amounts are ignored and raise no event. An unlisted money type changes
		// nothing but still raises OnMoneyChange.
		if (addMoneyNum <= 0) {
			return;
		}
		
		switch (moneyType) {
		case MoneyType.Gold :
			goldNum = Mathf.Clamp(goldNum + addMoneyNum, 0, int.MaxValue);
			PlayerPrefs.SetInt("GOLDNUM", goldNum);
			break;
		case MoneyType.Diamond:
			diamondNum = Mathf.Clamp(diamondNum + addMoneyNum, 0, int.MaxValue);
			PlayerPrefs.SetInt("DIAMONDNUM", diamondNum);
			break;
		}

		
		if (null != OnMoneyChange) {
			OnMoneyChange ();
		}
	}

	

	/* 玩家科技点持有量:指玩家拥有的科技点数 */
	public static void AddTechnologyPoints(TechnologyPointType technologyPointType, int addTechnologyPoints){
		// Unlike money, a negative amount is accepted here and lowers the pool, floored at zero.
		// No event is raised.
		switch (technologyPointType) {
		case TechnologyPointType.Power:
			powerPoints = Mathf.Clamp (powerPoints + addTechnologyPoints, 0, int.MaxValue);
			PlayerPrefs.SetInt ("POWERPOINTS", powerPoints);
			break;
		case TechnologyPointType.Control:
			controlPoints = Mathf.Clamp (controlPoints + addTechnologyPoints, 0, int.MaxValue);
			PlayerPrefs.SetInt ("CONTROLPOINTS", controlPoints);
			break;
		case TechnologyPointType.Brake:
			brakePoints = Mathf.Clamp (brakePoints + addTechnologyPoints, 0, int.MaxValue);
			PlayerPrefs.SetInt ("BRAKEPOINTS", brakePoints);
			break;
		default:
			break;
		}
	}

	// 评级点数 添加
	public static void AddCarTypePoints(int carType, int addCarTypePoints){

		// Types outside 1 to 8 are ignored. Negative amounts clamp to 0, so this never lowers the
		// balance.
		if (carType <= 0 || carType > CarTypeCount) {
			return;
		}

		carTypePoints [carType - 1] += Mathf.Clamp (addCarTypePoints, 0, int.MaxValue);

		// Listeners run after the in-memory value changes but before it is saved.
		if (null != OnCarPointChange) {
			OnCarPointChange ();
		}

		SaveCarTypePoints ();
	}
	
	/* 玩家货币持有量:指玩家拥有的货币数量 */
	public static void ReduceMoneyNum(MoneyType moneyType,int reduceMoneyNum){

		// Money never goes below zero: 300 gold minus 500 leaves 0.
		if (reduceMoneyNum <= 0) {
			return;
		}
		
		switch (moneyType) {
		case MoneyType.Gold :
			goldNum = Mathf.Clamp(goldNum - reduceMoneyNum, 0, int.MaxValue);
			PlayerPrefs.SetInt("GOLDNUM", goldNum);
			break;
		case MoneyType.Diamond:
			diamondNum = Mathf.Clamp(diamondNum - reduceMoneyNum, 0, int.MaxValue);
			PlayerPrefs.SetInt("DIAMONDNUM", diamondNum);
			break;
		}
		
		if (null != OnMoneyChange) {
			OnMoneyChange ();
		}
	}

	
	/* 玩家科技点持有量:指玩家拥有的科技点数 */
	public static void ReduceTechnologyPoints(TechnologyPointType technologyPointType, int reduceTechnologyPoints){
		switch (technologyPointType) {
		case TechnologyPointType.Power:
			powerPoints = Mathf.Clamp (powerPoints - reduceTechnologyPoints, 0, int.MaxValue);
			PlayerPrefs.SetInt ("POWERPOINTS", powerPoints);
			break;
		case TechnologyPointType.Control:
			controlPoints = Mathf.Clamp (controlPoints - reduceTechnologyPoints, 0, int.MaxValue);
			PlayerPrefs.SetInt ("CONTROLPOINTS", controlPoints);
			break;
		case TechnologyPointType.Brake:
			brakePoints = Mathf.Clamp (brakePoints - reduceTechnologyPoints, 0, int.MaxValue);
			PlayerPrefs.SetInt ("BRAKEPOINTS", brakePoints);
			break;
		default:
			break;
		}
	}

	// 评级点数 减少
	public static void ReduceCarTypePoints(int carType, int reduceCarTypePoints){

		if (carType <= 0 || carType > CarTypeCount) {
			return;
		}
		
		// Only the amount is clamped. Callers such as PlayerCarManage and CarPointExchangeDiamond
		// check the balance before calling.
		carTypePoints [carType - 1] -= Mathf.Clamp (reduceCarTypePoints, 0, int.MaxValue);

		if (null != OnCarPointChange) {
			OnCarPointChange ();
		}

		SaveCarTypePoints ();
	}

	// 设置赛车操控类型(触屏+重力，UI按键)
	public static void SetCarExtremeInputType(CarSteerInputType _carSteerInputType){
		
		// The steering choice is saved like the balances. Listeners are told after it changes.
		carSteerInputType = _carSteerInputType;
		PlayerPrefs.SetInt("CARSTEERINPUTTYPE", (int)carSteerInputType);

		if(null != OnChangeCarSteerInputType)
			OnChangeCarSteerInputType ();
		
	}
	
	
	/* 玩家货币持有量:指玩家拥有的货币数量 */
	public static int GetMoneyNum(MoneyType moneyType){
		
		switch (moneyType) {
		case MoneyType.Gold :
			return goldNum;
		case MoneyType.Diamond:
			return diamondNum;
		default:
			
			// Unknown types read as 0.
			return 0;
		}
	}

	
	/* 玩家科技点持有量:指玩家拥有的科技点数 */
	public static int GetTechnologyPoints(TechnologyPointType technologyPointType){
		switch (technologyPointType) {
		case TechnologyPointType.Power:
			return powerPoints;
		case TechnologyPointType.Control:
			return controlPoints;
		case TechnologyPointType.Brake:
			return brakePoints;
		default:
			return 0;
		}

	}
	
	
	/*
	 *	玩家的操控类型
	 *
	 */
	public static CarSteerInputType GetCarSteerInputType(){
		return carSteerInputType;
	}

	// 获取评级点数
	public static int GetCarTypePoints(int carType){

		// carType must be 1 to 8, because this overload does not check the range.
		return carTypePoints [carType - 1];
	}


	public static int GetCarTypePoints(int carType, out bool isMax){

		// Out-of-range types return 0 with isMax false. isMax turns true once the balance reaches
		// the type's max, for example 10 of 10 for type 2.
		isMax = false;

		if (carType <= 0 || carType > CarTypeCount) {
			return 0;
		}
	
		if (carTypePoints [carType - 1] >= carTypePointMax [carType - 1]) {
			isMax	= true;
		}

		return carTypePoints [carType - 1];
	}


	private static void SaveCarTypePoints ()
	{
		string str_carTypePoints;
		// Rewrites all eight keys, CARTYPEPOINTS1 to CARTYPEPOINTS8, on any single change.
		for (int i = 0; i < CarTypeCount; i++) {
			str_carTypePoints = "CARTYPEPOINTS" + (i + 1);
			PlayerPrefs.SetInt (str_carTypePoints, carTypePoints [i]);
		}
	}

	// 评级点数兑换价格
	public static int GetCarPointExchangePrice(int carType){
		
		// Out-of-range types clamp to the nearest valid type, so 0 reads type 1's price and 9
		// reads type 8's.
		carType = Mathf.Clamp (carType, 1, CarTypeCount);

		return carTypePointPrice [carType - 1];
	}

	// 评级点数兑换钻石总量
	public static bool CarPointExchangeDiamond (int carType)
	{
		// An exchange spends exactly the max and pays price times max in diamonds. For example,
		// type 3 with 20 points spends 15, keeps 5, and gains 8 times 15 = 120 diamonds.
		carType = Mathf.Clamp (carType, 1, CarTypeCount);

		if (carTypePoints [carType - 1] >= carTypePointMax [carType - 1]) {
		
		
			ReduceCarTypePoints (carType, carTypePointMax [carType - 1]);
			AddMoneyNum (MoneyType.Diamond, GetCarPointExchangePrice (carType) * carTypePointMax [carType - 1]);

			return true;
		}

		return false;
    }
}
