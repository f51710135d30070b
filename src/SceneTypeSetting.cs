/*
 * Copies the scene type chosen in the Inspector into GlobalData during Awake, before any Start
 * runs.
 */
using UnityEngine;

/// <summary>
/// 根据当前场景来设置当前场景的类型，用来切换季节或者其他场景状态类型一类的
/// </summary>
public class SceneTypeSetting : MonoBehaviour {

    public SceneType currentSceneType = SceneType.City;

	
    void Awake()
    {
        GlobalData.SceneType = currentSceneType;
    }
}
