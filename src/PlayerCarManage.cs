/*
 * Carries out the player's car transactions against the car tables and PlayerPossessData. These
 * are buying a car with gold, diamonds or its own rating points, raising one of its three
 * technology grades, and unlocking a paint colour for gold. Each operation first checks the
 * balance, then records the new state and deducts the cost, then notifies listeners added through
 * the Register methods.
 */
using UnityEngine;
using VelteVia;
using WelveVo;

public static class PlayerCarManage
{
	// 最高评级 S
	public static int HIGHEST_GRADE = 10;


	/// <summary>
	/// This index order matches the paint material slots in CarColorSetting, which treats index 3
	/// as the Dodge.
	/// </summary>
	public static string[] CAR_NAME = new string[]{ "Lykan", "RollsRoyce", "Hummer", "Dodge", "GMC", "Lamborghini", "Bentley", "Porsche" };

	//颜色解锁费用 5000
	private static int UNLOCKGLODNUM = 5000;


	// 购买成功的事件
    private static IntDelegate OnSuccessPurchaseCar;

	// 升级成功的事件
    private static LevelUpCarDeletegate OnSuccessLevelUpCar;

	// 减少指定货币数量的方式 来购买赛车
	public static int PurchaseCarOfMoney(int carID){


		// Returns 0 on success, 1 when gold is short, 2 when diamonds are short, and 3 when no
		// user car row exists or the price is in neither currency.
		int state = 3;	// 3: 未找到赛车或货币类型无效

		UserCarStruct _carItem = Table_UserCar.QueryRow (carID);
		
		if (null != _carItem) {

			if(Table_Car.PurchasePriceMoneyType(_carItem.carID) == MoneyType.Gold){
				if(PlayerPossessData.GetMoneyNum(MoneyType.Gold) >= Table_Car.PurchasePriceMoneyNum(_carItem.carID)){
					
					// Ownership is recorded before the currency is taken. The balance was checked
					// just above, so the full price is deducted.
					Table_UserCar.RecordPurchaseState(_carItem.carID,true);
					
					PlayerPossessData.ReduceMoneyNum(MoneyType.Gold,Table_Car.PurchasePriceMoneyNum(_carItem.carID));

					if(null != OnSuccessPurchaseCar){
						OnSuccessPurchaseCar(carID);
					}

					state = 0;
				}else{
					
					state = 1; // >0 , < 当前货币数量不足 
				}
				
			}else if(Table_Car.PurchasePriceMoneyType(_carItem.carID) == MoneyType.Diamond){
				if(PlayerPossessData.GetMoneyNum(MoneyType.Diamond) >= Table_Car.PurchasePriceMoneyNum(_carItem.carID)){
					
					Table_UserCar.RecordPurchaseState(_carItem.carID,true);
					
					PlayerPossessData.ReduceMoneyNum(MoneyType.Diamond,Table_Car.PurchasePriceMoneyNum(_carItem.carID));

					if(null != OnSuccessPurchaseCar){
						OnSuccessPurchaseCar(carID);
					}

					state = 0;
				}else{
					
					state = 2;  // >0 , < 钻石数量不足
				}
			}
		}

		return state;
	}

	// 购买赛车通过获得评级积分数量
	public static bool PurchaseCarOfCarPoint(int carID){
		
		bool isSuccess = false;
		
		UserCarStruct _carItem = Table_UserCar.QueryRow (carID);
		
		if (null != _carItem) {
			
			// Spends the car's own rating points, using carID as the 1-based car type in
			// PlayerPossessData.
			if(PlayerPossessData.GetCarTypePoints(_carItem.carID) >= Table_Car.PurchasePriceCarPoint(_carItem.carID)){
				
				Table_UserCar.RecordPurchaseState(_carItem.carID,true);
				
				PlayerPossessData.ReduceCarTypePoints(_carItem.carID,Table_Car.PurchasePriceCarPoint(_carItem.carID));

				if(null != OnSuccessPurchaseCar){
					OnSuccessPurchaseCar(carID);
				}
				
				isSuccess = true;
				
			}else{
				
				isSuccess = false;
			}
		}
		
		
		
		return isSuccess;
	}


	// 提升赛车的功能值（动力、操控、制动）
    public static bool LevelUpCarSyetem(TechnologyPointType technologyPointType, int playerCarID) {

        bool isSuccess = false;
		
		UserCarStruct _userCarItem = Table_UserCar.QueryRow (playerCarID);
		
		if (null != _userCarItem) {

            int currentTechnologyPointsGrade = 0;
            int upCountUseTechnologyPoint = 0;
			int upCountUseCarPoint = 0;
			int upCountUseGlodNum = 0;
			int hasTechnologyPointsNum = 0;

            switch (technologyPointType) {
                case TechnologyPointType.Power:
                currentTechnologyPointsGrade = _userCarItem.powerGrade;
                    break;
                case TechnologyPointType.Control:
                currentTechnologyPointsGrade = _userCarItem.controlGrade;
                    break;
                case TechnologyPointType.Brake:
                currentTechnologyPointsGrade = _userCarItem.brakeGrade;
                    break;
                default:
                    return false;
            }


			// All three prices are for the next grade, so a power grade of 2 is priced at grade 3.
			upCountUseTechnologyPoint = Table_Car.UpgradePriceTechnologyPoint (_userCarItem.carID, currentTechnologyPointsGrade + 1);
			hasTechnologyPointsNum = PlayerPossessData.GetTechnologyPoints(technologyPointType);



			upCountUseCarPoint = Table_Car.UpgradePriceCarPoint (_userCarItem.carID, currentTechnologyPointsGrade + 1);


			upCountUseGlodNum = Table_Car.UpgradePriceGoldNum (_userCarItem.carID, currentTechnologyPointsGrade + 1);
			
			
			if(upCountUseTechnologyPoint <= hasTechnologyPointsNum){
				
				// A gold price of 0 or less means the upgrade is paid in rating points instead.
				// When gold is charged, rating points are neither checked nor spent. Technology
				// points are spent in both branches.
				if(upCountUseGlodNum <= 0){ //不消耗金币
					
					bool reachMax;

					if(upCountUseCarPoint <= PlayerPossessData.GetCarTypePoints(_userCarItem.carID,out reachMax)){
						
						
						Table_UserCar.RecordTechnologyGrade(technologyPointType,_userCarItem.carID,currentTechnologyPointsGrade + 1);
						
						PlayerPossessData.ReduceTechnologyPoints(technologyPointType,upCountUseTechnologyPoint);
						
						PlayerPossessData.ReduceCarTypePoints(_userCarItem.carID,upCountUseCarPoint);
						
						isSuccess = true;

						
					}else{
						//评级点数不够
					}
					
					
				}else{ //消耗金币
					
					if(upCountUseGlodNum <= PlayerPossessData.GetMoneyNum(MoneyType.Gold)){
						
						
						Table_UserCar.RecordTechnologyGrade(technologyPointType,_userCarItem.carID,currentTechnologyPointsGrade + 1);
						
						PlayerPossessData.ReduceTechnologyPoints(technologyPointType,upCountUseTechnologyPoint);
						
						PlayerPossessData.ReduceMoneyNum(MoneyType.Gold,upCountUseGlodNum);
							
						isSuccess = true;
						
					}else{
						//金币不足
					}
				}
				
			}else{
				
				//对应的科技点数不够
			}

			// Listeners receive the grade held before the upgrade, so an upgrade from 2 to 3
			// reports 2.
			if(isSuccess && null != OnSuccessLevelUpCar){
				OnSuccessLevelUpCar(technologyPointType,playerCarID,currentTechnologyPointsGrade);
			}
		}
		
		return isSuccess;
	}
	
	

	public static bool UnlockCarColor(int carID,int printColorID){
		
		// A balance of at least 5000 gold unlocks a colour.
		if (PlayerPossessData.GetMoneyNum(MoneyType.Gold) >= UNLOCKGLODNUM) {
			PlayerPossessData.ReduceMoneyNum(MoneyType.Gold,UNLOCKGLODNUM);
			Table_UserCarColor.RecordCarColorUnlockState(carID,printColorID);

			return true;
		}

		return false;
	}


	/// <summary>
	/// Delegates are multicast: a method registered twice runs twice, and each Unregister call
	/// removes one registration.
	/// </summary>
	public static void RegisterOnSuccessPurchaseCarListener(IntDelegate listener){
		OnSuccessPurchaseCar += listener;
	}

	public static void UnRegisterOnSuccessPurchaseCarListener(IntDelegate listener){
		OnSuccessPurchaseCar -= listener;
	}


    // 成功升级赛车

    public static void RegisterOnSuccessLevelUpCarListener(LevelUpCarDeletegate listener) {
        OnSuccessLevelUpCar += listener;
    }

    public static void UnRegisterOnSuccessLevelUpCarListener(LevelUpCarDeletegate listener) {
        OnSuccessLevelUpCar -= listener;
    }

    public delegate void LevelUpCarDeletegate(TechnologyPointType technologyPointType, int carID, int grade);
}
