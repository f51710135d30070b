/*
 * One box in a group. While it is in its original state it is a trigger that reports a player-car
 * hit to its BoxGroup. The group then turns every box into a physical body and later puts it back
 * in place.
 */
using UnityEngine;

public class BoxDetect : MonoBehaviour
{
    [HideInInspector]
    public Vector3 originPosition = Vector3.zero;
    [HideInInspector]
    public Vector3 originEulerAngles = Vector3.zero;

    public BoxGroup thisParent;

    private bool isOriginal = true;

    private Rigidbody m_rigidbody;
    #region 大小箱子的质量不一样，方便模拟受力能够一起被推开或者成组的状态
    /// <summary>
    /// Usually replaced by BoxGroup.GetBoxDetect, which sets it from the object's name.
    /// </summary>
    public float rigidbodyMass = 40;
    #endregion

    void OnTriggerEnter(Collider other)
    {
        // isOriginal stops a loose box from reporting again until it has been recovered.
        if (this.isOriginal && LayerMask.NameToLayer("PlayerCar") == other.gameObject.layer)
        {
            thisParent.DetectTriggerEnter(this.transform, other.transform);
        }
    }

    public void addRigidbody()
    {
        this.isOriginal = false;
        this.collider.isTrigger = false;
        this.m_rigidbody = this.gameObject.AddComponent<Rigidbody>();
        this.m_rigidbody.mass = rigidbodyMass;
    }

    public void recoveryOriginal()
    {
        this.isOriginal=true;
        this.collider.isTrigger = true;
        if (null != this.m_rigidbody)
        {
            DestroyImmediate(this.m_rigidbody);
        }
        this.transform.position = this.originPosition;
        this.transform.rotation = Quaternion.Euler(this.originEulerAngles);
    }
}
