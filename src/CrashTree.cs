/*
 * Plays a tree-breaking effect when the player car hits this tree, but only at Medium quality or
 * above. The effect controller calls StartEffect to hide the trunk and leaves, then EndEffect to
 * show them again. isStartEffect blocks new hits until EndEffect has run.
 */
using UnityEngine;

public class CrashTree : MonoBehaviour {

    public Transform treeTrunk;
    public Transform treeLeaf;

    public TreeType treeType;

    private Quality quality = Quality.High;
    private bool isStartEffect = false;

    void Start()
    {
        quality = QuailtyManage.GetCMemoryQuality();
    }

	void OnCollisionEnter(Collision collision)
    {
        if (quality >= Quality.Medium)
        {
            if (!isStartEffect && collision.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
            {
                isStartEffect = true;
                Singleton<SenceEffectControl>.Instance.m_treeEffectControl.Play(transform.position, transform.eulerAngles, treeType, StartEffect, EndEffect);
            }
        }
    }

    private void StartEffect()
    {
        treeTrunk.gameObject.SetActive(false);
        treeLeaf.gameObject.SetActive(false);
    }

    private void EndEffect()
    {
        isStartEffect = false;
        treeTrunk.gameObject.SetActive(true);
        treeLeaf.gameObject.SetActive(true);
    }

    public void AssignmenTree(string treeLeafName,string treeTrunkName)
    {
        // Transform.Find with a plain name looks only at direct children, so the names must match
        // this tree's children.
        this.treeLeaf = this.transform.Find(treeLeafName);
        this.treeTrunk = this.transform.Find(treeTrunkName);
    }
}
