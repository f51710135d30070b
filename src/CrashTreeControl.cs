/*
 * Fills in the trunk and leaf references of every CrashTree under this object from the two names
 * below. GetCrashTree must be called before AssignmenTree, which reads the array it collects.
 */
using UnityEngine;

public class CrashTreeControl : MonoBehaviour {

    //树的组成：树干（碰撞记录父类 比较小 方便碰撞将其移到仓库里）和 树叶（碰撞后播放树叶脱落特效）
    private CrashTree[] crashTrees;
    public string treeLeafName = string.Empty;
    public string treeTrunkName = string.Empty;

    public void GetCrashTree()
    {
        crashTrees = this.gameObject.GetComponentsInChildren<CrashTree>();
    }

    public void AssignmenTree()
    {
        for (int i = 0, crashTreesCount = crashTrees.Length; i < crashTreesCount; i++)
        {
            crashTrees[i].AssignmenTree(treeLeafName,treeTrunkName);
        }
    }

    public void ClearCrashTree()
    {
        crashTrees = null;
    }
}
