/*
 * Gathers every BoxGroup under this object and has each one collect its boxes and record their
 * start poses. AssignmenBoxGroup refreshes the list itself, so it needs no earlier GetBoxGroup
 * call.
 */
using UnityEngine;

public class BoxControl : MonoBehaviour {

    private BoxGroup[] list_BoxGroups;

    public void GetBoxGroup()
    {
        this.list_BoxGroups = this.gameObject.GetComponentsInChildren<BoxGroup>();
    }
    public void ClearBoxGronp()
    {
        this.list_BoxGroups = null;
    }

    public void AssignmenBoxGroup()
    {
        this.list_BoxGroups = this.gameObject.GetComponentsInChildren<BoxGroup>();
        for (int i = 0, listBoxGroupsAmount = this.list_BoxGroups.Length; i < listBoxGroupsAmount; i++)
        {
            this.list_BoxGroups[i].GetBoxDetect();
        }
    }
}
