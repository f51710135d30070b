/*
 * Put on the player's car while the tutorial's opening scene (SceneTutorial_AICar) plays: when an
 * AI car hits the player's car the scene ends and the player takes over.
 */
using UnityEngine;

/// <summary>
/// 新手引导中的玩家汽车
/// </summary>
public class TutorialPlayerCar : MonoBehaviour {

    private void OnCollisionEnter(Collision collision) {
        if (LayerManage.AICar != collision.gameObject.layer) {
            return;
        }
        SceneTutorial_AICar sceneTutorial = FindObjectOfType<SceneTutorial_AICar>();
        if (null != sceneTutorial) {
            sceneTutorial.RecycleAICar();
        }
    }
}
