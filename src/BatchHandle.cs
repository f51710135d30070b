/*
 * Helpers that add or remove a prefab copy, a BoxCollider or a layer on this object or one of its
 * children. Each lookup uses FindChild with an exact name, so only a direct child is matched and
 * nested objects are never found. Copies are snapped to the parent's local origin, zero rotation
 * and unit scale.
 */
using UnityEngine;

public class BatchHandle : MonoBehaviour {

    public void SetCloneToSelf(GameObject obj_Child)
    {
        if (null==obj_Child)
        {
            return;
        }

        GameObject temp = Instantiate(obj_Child) as GameObject;
        // SetParent keeps the world position, so the local values are set afterwards to place the
        // copy on the parent.
        temp.transform.SetParent(this.transform);
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localEulerAngles = Vector3.zero;
        temp.transform.localScale = Vector3.one;
    }

    public void DeleteToSelf(GameObject obj_Child)
    {
        if (null == obj_Child)
        {
            return;
        }
        // Removes at most one child with the prefab's name and one with the "(Clone)" suffix that
        // Instantiate gives copies; calling again removes the next pair.
        Transform transform_Delete = this.transform.FindChild(obj_Child.name);
        if (null != transform_Delete)
        {
            Destroy(transform_Delete.gameObject);
        }
        transform_Delete = this.transform.FindChild(obj_Child.name+"(Clone)");
        if (null != transform_Delete)
        {
            DestroyImmediate(transform_Delete.gameObject);
        }
    }

    public void SetCloneToChild(GameObject obj_Child, string parentName)
    {
        // A missing parent or a null prefab makes the call do nothing.
        Transform temp_Transform = this.transform.FindChild(parentName);
        if (null == obj_Child || null == temp_Transform)
        {
            return;
        }

        GameObject temp = Instantiate(obj_Child) as GameObject;
        temp.transform.SetParent(temp_Transform);
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localEulerAngles = Vector3.zero;
        temp.transform.localScale = Vector3.one;
    }

    public void DeleteToChild(GameObject obj_Child, string parentName)
    {
        Transform temp_Transform = this.transform.FindChild(parentName);
        if (null == obj_Child || null == temp_Transform)
        {
            return;
        }
        Transform transform_Delete = temp_Transform.FindChild(obj_Child.name);
        if (null != transform_Delete)
        {
            Destroy(transform_Delete.gameObject);
        }
        transform_Delete = temp_Transform.FindChild(obj_Child.name + "(Clone)");
        if (null != transform_Delete)
        {
            DestroyImmediate(transform_Delete.gameObject);
        }
    }

    public void SetAddBoxCollider(string objName)
    {
       Transform gameObject_BoxCollider = this.transform.FindChild(objName);
       if (null != gameObject_BoxCollider)
       {
           // AddComponent does not check for an existing BoxCollider, so each call adds another
           // one.
           gameObject_BoxCollider.gameObject.AddComponent<BoxCollider>();
       }
    }

    public void DeleteBoxCollider(string objName)
    {
        Transform gameObject_BoxCollider = this.transform.FindChild(objName);
        if (null != gameObject_BoxCollider)
        {
            // GetComponent returns the first BoxCollider, so only one is removed per call.
            DestroyImmediate(gameObject_BoxCollider.gameObject.GetComponent<BoxCollider>());
        }
    }

    public void SetLayer(string objName, string layerName)
    {
        Transform gameObject_Layer = this.transform.FindChild(objName);
        if (null != gameObject_Layer)
        {
            // The layer name must exist in the project's layer settings for NameToLayer to find
            // it.
            gameObject_Layer.gameObject.layer = LayerMask.NameToLayer(layerName);
        }
    }
}
