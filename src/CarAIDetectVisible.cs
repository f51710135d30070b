/*
 * Copies the camera visibility of this object's renderer into the car's isVisible flag, which
 * safe-driving recycling reads.
 */
using UnityEngine;

public class CarAIDetectVisible : MonoBehaviour
{
    /// <summary>
    /// 车Control
    /// </summary>
    public CarAIController m_carAICtrl;


    private void OnBecameInvisible()
    {
        m_carAICtrl.isVisible = false;
    }
    private void OnBecameVisible()
    {
        m_carAICtrl.isVisible = true;
    }
}
