/*
 * Owns a fixed pool of TreeEffect instances and a map from TreeType to sample prefab.
 * Play(position, …) spawns the sample for a type and starts a pooled effect on it. The effect
 * later calls RecoveryTree and recycle to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreeEffectControl : MonoBehaviour {
					Queue <TreeEffect> queue_TreeEffect=new Queue<TreeEffect> ();
					public TreeEffect prefabTreeEffect;
					public int MaxTreeEffect=2;
					public TreeSample[] prefabTreeSamples;
					Dictionary<TreeType,TreeSample> mapPrefabTreeSamples=new Dictionary<TreeType, TreeSample>();
	void Awake(){
					// Without an effect prefab, Awake stops here, leaving both the pool and the
					// sample map empty.
					if (null == prefabTreeEffect)
							return;
					for (int i=0;i<MaxTreeEffect;i++) {
					TreeEffect instantiateTreeEffect=Instantiate(prefabTreeEffect) as TreeEffect;
					queue_TreeEffect.Enqueue(instantiateTreeEffect);
					instantiateTreeEffect.transform.SetParent(transform);
					instantiateTreeEffect.gameObject.SetActive(false);
					instantiateTreeEffect.thisControl=this;
					}

					for(int i=0;i<prefabTreeSamples.Length;i++){
						// Dictionary.Add throws on a duplicate treeType, so each sample must have
						// a distinct type.
						mapPrefabTreeSamples.Add(prefabTreeSamples[i].treeType,prefabTreeSamples[i]);
					}
		
	}
	/// <summary>
	/// Does nothing for an unknown type. StartAction runs only after the effect has started.
	/// </summary>
	public void Play(Vector3 position,Vector3 eulerAngles,TreeType treeType ,System.Action StartAction,System.Action EndAction){

		 
		TreeSample treeSamplePrefab=null;
		if(mapPrefabTreeSamples.TryGetValue(treeType,out treeSamplePrefab) ){
			TreeSample sampleTree= Instantiate(treeSamplePrefab) as TreeSample;
			if(null!=sampleTree){
				sampleTree.transform.SetParent(transform);
				sampleTree.transform.position=position;
				sampleTree.transform.eulerAngles=eulerAngles;
		     	Play (EndAction,sampleTree.transform,sampleTree.treeLeaf, sampleTree.treeTrunk,sampleTree.shakingRange,sampleTree.eulerAnglesRange,sampleTree.eulerTrunkAnglesRange);
                if(null!=StartAction)
				   StartAction();
			}
		}
	}
	public void Play(System.Action EndAction,Transform _sampleTree,Transform _treeLeaf,Transform _treeTrunk, float _shakingRange, float _eulerAnglesRange, float _eulerTrunkAnglesRange){
		        // A round-robin pool: with MaxTreeEffect 2, a third call reuses the first effect,
		        // whose Play restores and recovers its earlier tree first. The pool must not be
		        // empty.
		        TreeEffect treeEffect=queue_TreeEffect.Dequeue();	
				treeEffect.gameObject.SetActive (true);
				treeEffect.Play (EndAction,_sampleTree, _treeLeaf, _treeTrunk,_shakingRange,_eulerAnglesRange,_eulerTrunkAnglesRange);
				queue_TreeEffect.Enqueue (treeEffect);
	}
	public void recycle(TreeEffect treeEffect){
					treeEffect.gameObject.SetActive (false);
	}
	/// <summary>
	/// Runs the end callback before destroying the sample tree.
	/// </summary>
	public void RecoveryTree(System.Action EndAction,Transform sampleTree){
				if (null != EndAction)
						EndAction();
				if(null!=sampleTree)
						Destroy(sampleTree.gameObject);
		}
}
