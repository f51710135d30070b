/*
 * Turns trigger contacts in front of a traffic car into pending transitions for the controller
 * found among the trigger's parents. Entering the volume asks the car to stop for the player car,
 * a traffic light or a stopped AI car, or to check overtaking behind a running AI car. Leaving it,
 * for the player or an AI car, requests EveryNormal. Every entered collider is also passed on for
 * crossing handling.
 */
using UnityEngine;
using System.Collections.Generic;


public class CarAITrigger : MonoBehaviour
{
    protected CarAIController m_CarAIController;
    /// <summary>
    /// 已增加的Trigger对象
    /// </summary>
    protected List<GameObject> list_TriggerGameObjects = new List<GameObject>();



    private void Awake()
    {
        // The controller is looked up in the parents, so the trigger object must sit under the car
        // that carries CarAIController.
        m_CarAIController = transform.GetComponentInParent<CarAIController>();
    }

}








/// <summary>
/// CarAI停车Trigger
/// </summary>
public class CarAITriggerForwardPark : CarAITrigger
{
    private TrafficLight trafficLight;
    /// <summary>
    /// 进入车辆触发停车
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // The checks run in sequence, so when several match, the transition from the last one is
        // the one left pending.
        if (other.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
        {
            m_CarAIController.SetNextTransition(Transition.FrontPlayerCar);
        }
        // A traffic light in the main game holds the car until its OnOpenRoad event fires, and
        // TrafficLightOnOpenRoad turns that into EveryNormal.
        if (GameLevelType.MainGame == GlobalData.GetGameLevelType() && other.transform.gameObject.CompareTag("TrafficLight"))
        {
            trafficLight = other.transform.gameObject.GetComponent<TrafficLight>();
            if (null != trafficLight)
            {
                trafficLight.OnOpenRoad -= TrafficLightOnOpenRoad;
                trafficLight.OnOpenRoad += TrafficLightOnOpenRoad;
            }

            m_CarAIController.SetNextTransition(Transition.FrontTrafficLights);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("AICar"))
        {
            CarAIController carAIController = other.gameObject.GetComponentInParent<CarAIController>();
            // The car's own colliders are ignored by comparing controllers.
            if (carAIController && carAIController != m_CarAIController)
            {
                //如果这个AI状态是运行状态
                if (carAIController.CurrentStateID == FSMStateID.Running)
                {
                    // A running car ahead becomes the overtaking candidate, while a car in any
                    // other state makes this car stop behind it.
                    m_CarAIController.SetOverTakingAICtrl(carAIController);
                    m_CarAIController.SetNextTransition(Transition.FrontAICarNormal);
                }
                else
                {
                    m_CarAIController.SetNextTransition(Transition.FrontAICarNoNormal);
                }
            }
        }
        // Called for every collider after the checks above, so crossing detectors are seen
        // whatever else matched.
        m_CarAIController.MyOnTriggerEnter(other);
    }
    /// <summary>
    /// 退出车辆触发停车
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
        {
            m_CarAIController.SetNextTransition(Transition.EveryNormal);
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("AICar"))
        {
            m_CarAIController.SetNextTransition(Transition.EveryNormal);
        }
    }

    /// <summary>
    /// A car taken back to the pool, or destroyed, no longer waits for the light it met.
    /// </summary>
    private void OnDisable()
    {
        if (null != trafficLight)
        {
            trafficLight.OnOpenRoad -= TrafficLightOnOpenRoad;
            trafficLight = null;
        }
    }

    private void TrafficLightOnOpenRoad()
    {
        trafficLight = null;
        m_CarAIController.SetNextTransition(Transition.EveryNormal);
    }
}
