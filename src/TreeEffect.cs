/*
 * Animates one spawned sample tree for timeAlive seconds. It wobbles the leaf mesh UVs, sways the
 * leaf rotation and briefly sways the trunk. It then restores the leaf and gives the tree back to
 * TreeEffectControl, which runs the end callback and destroys it, and finally deactivates itself.
 */
using UnityEngine;

public class TreeEffect : MonoBehaviour {
		public GameObject leafDropEffect;
		MeshFilter meshFilter;
		Vector2[] meshOriginUV;
		Vector2[] uv;
		Vector3 originEulerAngles;
		int length;
		Vector3 originTrunkEulerAngles;
	
		Transform treeLeaf;
		Transform treeTrunk;
		float time;
		float timeSin;
		public float timeAlive=10f;
		Transform smapleTree;
		System.Action originTreeEndAction;
		public float shakingRange =2f;
		public float eulerAnglesRange =5f;
		public float eulerTrunkAnglesRange =5f;

	public TreeEffectControl thisControl;

		public void Play (System.Action EndAction,Transform _smapleTree,Transform _treeLeaf ,Transform _treeTrunk,float _shakingRange,float _eulerAnglesRange,float _eulerTrunkAnglesRange)
	{
		// A tree is still recorded from an earlier Play, so its UVs and angles are restored and it
		// is recovered before the new tree is taken.
		if (null != smapleTree) {
						meshFilter.mesh.uv = meshOriginUV;
						meshFilter.mesh.RecalculateNormals ();
						meshFilter.mesh.RecalculateBounds ();
			
						treeLeaf.localEulerAngles = originEulerAngles;
						if (null != treeTrunk) {
								treeTrunk.transform.localEulerAngles = originTrunkEulerAngles;
						}
						thisControl.RecoveryTree (originTreeEndAction, smapleTree);
				}
				originTreeEndAction = EndAction;
				smapleTree = _smapleTree;
				treeLeaf = _treeLeaf;
				treeTrunk = _treeTrunk;
				shakingRange = _shakingRange;
				eulerAnglesRange = _eulerAnglesRange;
		eulerTrunkAnglesRange = _eulerTrunkAnglesRange;
		if (null != treeTrunk) {
				originTrunkEulerAngles = treeTrunk.transform.localEulerAngles;
				}
		// The leaf-drop effect is placed 6 units above the trunk, or above the tree root when
		// there is no trunk.
		leafDropEffect.transform.position = (null != treeTrunk ? treeTrunk : smapleTree).position + Vector3.up * 6f;
				meshFilter = treeLeaf.gameObject.GetComponent<MeshFilter> ();

				meshOriginUV = new Vector2[meshFilter.mesh.uv.Length];
				meshOriginUV = meshFilter.mesh.uv;
				originEulerAngles = treeLeaf.localEulerAngles;
				// length and uv are sized once per Play so Update can fill the buffer without
				// reallocating.
				length = meshOriginUV.Length;
				uv = new Vector2[length];
			
				time = 0;
				enabled = true;
	}
	// Update is called once per frame
	void Update () {

				time += Time.deltaTime;
				if (time < timeAlive) {
						timeSin += Time.deltaTime;
						// Wraps to 0 after passing 1, giving a sway period of about one second. At
						// timeSin 0.25 the sine is 1, so UVs shift by +shakingRange on both axes.
						timeSin = timeSin > 1 ? 0 : timeSin;

						for (int i = 0; i < length; i++) {
								uv [i] = meshOriginUV [i] + Mathf.Sin (2f * Mathf.PI * timeSin) * new Vector2 (shakingRange, shakingRange);
						}

						meshFilter.mesh.uv = uv; 
						meshFilter.mesh.RecalculateNormals ();
						meshFilter.mesh.RecalculateBounds ();
						
						treeLeaf.localEulerAngles = originEulerAngles + eulerAnglesRange * Mathf.Sin (2f * Mathf.PI * timeSin) * Vector3.one;

			// The trunk sways only during the first 20% of the lifetime (2 s for timeAlive 10) and
			// then keeps its last angle.
			if (time < timeAlive*0.2f) {
								Vector2 randmom = Random.insideUnitCircle;
								if (null != treeTrunk) {
										treeTrunk.localEulerAngles = originTrunkEulerAngles + eulerTrunkAnglesRange * Mathf.Cos (2f * Mathf.PI * timeSin) * Vector3.one;
								}
						}
				} else {
						meshFilter.mesh.uv = meshOriginUV; 
						meshFilter.mesh.RecalculateNormals ();
						meshFilter.mesh.RecalculateBounds ();
						treeLeaf.localEulerAngles = originEulerAngles;
						treeLeaf=null;
						enabled=false;
			// The tree is recovered before recycle deactivates this effect's GameObject.
			thisControl.RecoveryTree(originTreeEndAction,smapleTree);
			thisControl.recycle(this);
				}
		}
}
