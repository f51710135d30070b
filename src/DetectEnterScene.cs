/*
 * Shows the Version tip whenever the player car collides with this object.
 */
using UnityEngine;

public class DetectEnterScene : MonoBehaviour {

    void OnCollisionEnter(Collision collision)
    {
        if (LayerManage.PlayerCar == collision.gameObject.layer)
        {
            Singleton<UIEffect>.Instance.uiEffectTip.Play(UIEffectTip.TipType.Version);
        }

    }

}
