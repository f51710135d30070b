/*
 * Switches the car's forward and tail lights by activating their objects and, for the tail, by
 * setting the material's _LightSwitch int, recording each state in the public enum. Enabling the
 * component turns both lights off.
 */
using UnityEngine;
public class CarLights : MonoBehaviour
{
    public enum CarLightState
    {
        OFF = 1,
        ON = 2
    }
    public Material mat_CarTailLights;
    public Transform carForwardLights;
    public Transform carTailLights;
    public CarLightState tailLightsState = CarLightState.OFF;
    public CarLightState forwardLightsState = CarLightState.OFF;
    void OnEnable()
    {
        CloseCarTailLights();
        CloseCarForwardLights();
    }
    public void OpenCarTailLights()
    {
        tailLightsState = CarLightState.ON;
        // The tail material and object are optional and checked; a material change shows on every
        // renderer sharing that Material.
        if (mat_CarTailLights)
        {
            mat_CarTailLights.SetInt("_LightSwitch", 1);
        }
        if (null != carTailLights && !carTailLights.gameObject.activeSelf)
        {
            carTailLights.gameObject.SetActive(true);
        }
    }
    public void CloseCarTailLights()
    {
        tailLightsState = CarLightState.OFF;
        if (mat_CarTailLights)
        {
            mat_CarTailLights.SetInt("_LightSwitch", 0);
        }
        if (null != carTailLights && carTailLights.gameObject.activeSelf)
        {
            carTailLights.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// carForwardLights must be assigned before these methods run, including the call made from
    /// OnEnable.
    /// </summary>
    public void OpenCarForwardLights()
    {
        forwardLightsState = CarLightState.ON;
        if (!carForwardLights.gameObject.activeSelf)
        {
            carForwardLights.gameObject.SetActive(true);
        }
    }
    public void CloseCarForwardLights()
    {
        forwardLightsState = CarLightState.OFF;
        if (carForwardLights.gameObject.activeSelf)
        {
            carForwardLights.gameObject.SetActive(false);
        }
    }
}
