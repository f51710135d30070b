/*
 * Runs one BatchHandle operation on every BatchHandle in this object's hierarchy, this object
 * included, using the values in the public fields. GetComponentsInChildren skips inactive objects,
 * so handles under disabled children are left alone. The methods share nothing but these fields,
 * so they can be called in any order.
 */
using UnityEngine;

public class BatchHandleControl : MonoBehaviour {

    /// <summary>
    /// The prefab cloned or removed by the Self and Child methods. Removal matches children by this
    /// prefab's name.
    /// </summary>
    public GameObject obj_Child;
    /// <summary>
    /// Name of the direct child of each handle that gets or loses the copy.
    /// </summary>
    public string parentName;

    /// <summary>
    /// Direct child of each handle whose BoxCollider is added or removed.
    /// </summary>
    public string boxColliderName = string.Empty;

    public string strLayerObject = string.Empty;
    /// <summary>
    /// Layer given to the child named in strLayerObject.
    /// </summary>
    public string layerName = "Ground";

    public void SetCloneToSelf()
    {

        BatchHandle[] list_BatchHandle = this.gameObject.GetComponentsInChildren<BatchHandle>();
        // The array is collected before any copies are made, so new clones that carry a
        // BatchHandle are not visited in the same pass.
        for (int i = 0, list_BatchHandleAmount = list_BatchHandle.Length; i < list_BatchHandleAmount; i++)
        {
            list_BatchHandle[i].SetCloneToSelf(obj_Child);
        }
    }

    public void DeleteToSelf()
    {

        BatchHandle[] list_BatchHandle = this.gameObject.GetComponentsInChildren<BatchHandle>();
        for (int i = 0, list_BatchHandleAmount = list_BatchHandle.Length; i < list_BatchHandleAmount; i++)
        {
            list_BatchHandle[i].DeleteToSelf(obj_Child);
        }
    }

    public void SetCloneToChild()
    {
        BatchHandle[] list_BatchHandle = this.gameObject.GetComponentsInChildren<BatchHandle>();
        for (int i = 0, list_BatchHandleAmount = list_BatchHandle.Length; i < list_BatchHandleAmount; i++)
        {
            list_BatchHandle[i].SetCloneToChild(obj_Child, parentName);
        }
    }

    public void DeleteToChild()
    {

        BatchHandle[] list_BatchHandle = this.gameObject.GetComponentsInChildren<BatchHandle>();
        for (int i = 0, list_BatchHandleAmount = list_BatchHandle.Length; i < list_BatchHandleAmount; i++)
        {
            list_BatchHandle[i].DeleteToChild(obj_Child, parentName);
        }
    }

    public void SetAddBoxCollider()
    {
        BatchHandle[] list_BatchHandle = this.gameObject.GetComponentsInChildren<BatchHandle>();
        for (int i = 0, list_BatchHandleAmount = list_BatchHandle.Length; i < list_BatchHandleAmount; i++)
        {
            list_BatchHandle[i].SetAddBoxCollider(boxColliderName);
        }
    }
    public void DeleteBoxCollider()
    {
        BatchHandle[] list_BatchHandle = this.gameObject.GetComponentsInChildren<BatchHandle>();
        for (int i = 0, list_BatchHandleAmount = list_BatchHandle.Length; i < list_BatchHandleAmount; i++)
        {
            list_BatchHandle[i].DeleteBoxCollider(boxColliderName);
        }
    }

    public void SetLayer()
    {
        BatchHandle[] list_BatchHandle = this.gameObject.GetComponentsInChildren<BatchHandle>();
        for (int i = 0, list_BatchHandleAmount = list_BatchHandle.Length; i < list_BatchHandleAmount; i++)
        {
            list_BatchHandle[i].SetLayer(strLayerObject, layerName);
        }
    }
}
