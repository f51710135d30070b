/*
 * Catches the player car falling into the sea and moves it to the reset point that
 * IntoSeaResetPoint picks for its position. It then plays the white and water screen effects.
 */
using UnityEngine;

public class DetectIntoSea : MonoBehaviour {

	void OnTriggerEnter(Collider other)
    {
        if (LayerMask.NameToLayer("PlayerCar") == other.gameObject.layer)
        {
            // The trigger may belong to one of the car's child colliders, so CarSetting is
            // searched for upward through the parents.
            CarSetting carSetting = other.gameObject.GetComponentInParent<CarSetting>();
            if (null != carSetting)
            {
                Vector3 position, eulerAngles;
                Singleton<IntoSeaResetPoint>.Instance.FindFixResetPoint(other.transform.position,out position,out eulerAngles);
                carSetting.SetPosition(position, eulerAngles,true);

                Singleton<UIEffect>.Instance.createEffectWhite();
                Singleton<UIEffect>.Instance.createEffectWater();
            }
        }
    }
}
