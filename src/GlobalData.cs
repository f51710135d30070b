/*
 * Holds static state shared across scenes: the current scene type (starting as City), the scene AI
 * type (starting as TrafficMode), the game level type, and the 800 by 480 reference screen size.
 * Nothing here is saved, so the values reset when the application restarts.
 */
using UnityEngine;



/// <summary>
/// 全局路径、变量、数据管理
/// </summary>
public class GlobalData {

	//标准屏幕宽度 800
	public const int STANDARD_SCREEN_WIDTH = 800;

	//标准屏幕高度 480
	public const int STANDARD_SCREEN_HEIGHT = 480;


	// 场景类type
	private static SceneType sceneType = SceneType.City;


	// 场景AI类type
	private static SceneAIType currentSceneAIType = SceneAIType.TrafficMode;


	private static GameLevelType gameLevelType = GameLevelType.Normal;


	public static GameLevelType GetGameLevelType(){
		return gameLevelType;
	}

	public static void SetGameLevelType(GameLevelType _gameLevelType){
		gameLevelType = _gameLevelType;
	}

	public static SceneType SceneType {
		get{
			return sceneType;
		}
		set{
			sceneType = value;
		}
	}

	public static SceneAIType CurrentSceneAIType{
		get{
			return currentSceneAIType;
		}
		set{
			currentSceneAIType = value;
		}
	}

}
