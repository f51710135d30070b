/*
 * Loads the scene chosen by switchScene, once, as soon as the player car enters this trigger. The
 * current car is paused first, and then UILoading starts the load in its Switch mode.
 */
using UnityEngine;

public class DetectSwitchScene : MonoBehaviour {

    public SceneType switchScene = SceneType.Seaport;

    private bool isSwitching = false;

    void OnTriggerEnter(Collider other)
    {
        if (isSwitching || LayerManage.PlayerCar != other.gameObject.layer)
            return;
        isSwitching = true;
        string sceneName = string.Empty;
        switch (switchScene)
        {
            case SceneType.City:
                sceneName = SceneLoadingManage.City;
                break;
            case SceneType.Seaport:
                sceneName = SceneLoadingManage.Seaport;
                break;
            case SceneType.Mountain:
                sceneName = SceneLoadingManage.Mountain;
                break;
            default:
                break;
        }

        
        //防止爆炸进入切换场景位置切换场景
        Singleton<GameControl>.Instance.currentCarControl.OnPauseGame();

        UILoading.LoadScene(sceneName, UILoading.LoadingType.Switch);
    }
    
}
