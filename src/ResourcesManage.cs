using UnityEngine;
/// <summary>
/// Resources manage.
/// </summary>
public static class ResourcesManage {
	/// <summary>
	/// The path_ perfab cars.
	/// </summary>
	public static string[] path_PerfabCars = new string[]{
		"Prefabs/PlayerCar/Car_Driving/CarLykan",
		"Prefabs/PlayerCar/Car_Driving/CarRollsRoyce",
		"Prefabs/PlayerCar/Car_Driving/CarHummer",
		"Prefabs/PlayerCar/Car_Driving/CarDodge",
		"Prefabs/PlayerCar/Car_Driving/CarGMC",
		"Prefabs/PlayerCar/Car_Driving/CarLamborghini",
		"Prefabs/PlayerCar/Car_Driving/CarBentley",
		"Prefabs/PlayerCar/Car_Driving/CarPorsche"
	};

    /// <summary>
    /// The path_ perfab smallgame car.
    /// </summary>
    public static string path_PerfabSmallGameCar = "Prefabs/PlayerCar/Car_Driving/CarSmallGame";

    /// <summary>
    /// The path_ perfab show cars.
    /// </summary>
	public static string[] path_PerfabShowCars = new string[]{
		"Prefabs/PlayerCar/Car_Show/CarShow_Lykan",
		"Prefabs/PlayerCar/Car_Show/CarShow_RollsRoyce",
		"Prefabs/PlayerCar/Car_Show/CarShow_Hummer",
		"Prefabs/PlayerCar/Car_Show/CarShow_Dodge",
		"Prefabs/PlayerCar/Car_Show/CarShow_GMC",
		"Prefabs/PlayerCar/Car_Show/CarShow_Lamborghini",
		"Prefabs/PlayerCar/Car_Show/CarShow_Bentley",
		"Prefabs/PlayerCar/Car_Show/CarShow_Porsche"
	};

    /// <summary>
    /// The path_ perfab AI cars.
    /// </summary>
    public static string[] path_PerfabAICars = new string[]{
		"Prefabs/PlayerCar/Car_AI/CarAI_01",
		"Prefabs/PlayerCar/Car_AI/CarAI_02",
		"Prefabs/PlayerCar/Car_AI/CarAI_03",
		"Prefabs/PlayerCar/Car_AI/CarAI_04",
	};
}
