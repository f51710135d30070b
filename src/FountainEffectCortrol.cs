/*
 * Shows fountain particle effects in city scenes when memory quality is at least Low. One moving
 * effect jumps at intervals to whichever fountain position is nearest the main camera, and one
 * fixed effect is spawned at each single position. In other scenes or at lower quality the
 * component disables itself in Start, so Update never runs. AssignData and AssignSingleData copy
 * fountain transform positions into the position arrays.
 */
using UnityEngine;

public class FountainEffectCortrol : MonoBehaviour {
	public GameObject perfab_FountainEffect;
	Transform tran_FountainEffect;
	public Vector3[] fountainEffectSinglePositions;
	public Vector3[] fountainEffectPositions;
	public Transform[] fountains;
	public Transform[] singleFountains;
	public Transform target;
	public float minIntervalTime=2f;
	float time;
	bool isNeedRefresh;
	[HideInInspector]
	public int currentIndex;
	/// <summary>
	/// Replaced in Start by the number of fountain positions.
	/// </summary>
	int length=4;
	float minDistance=float.MaxValue;
	float distance;
	// Use this for initialization
	void Start () {
		if (GlobalData.SceneType == SceneType.City 
		    && QuailtyManage.GetGMemoryQuality () >= Quality.Low) {
						target = GameObject.FindGameObjectWithTag (TagManage.MainCamera).transform;
						GameObject FountainEffectGameObject = Instantiate (perfab_FountainEffect) as GameObject;
						FountainEffectGameObject.GetComponentInChildren<ParticleEmitter> ().Emit ();
						tran_FountainEffect = FountainEffectGameObject.transform;
			
						tran_FountainEffect.SetParent (transform);
						// Requires fountainEffectPositions to be non-empty for the starting index.
						tran_FountainEffect.position = fountainEffectPositions [currentIndex];
			
						length = fountainEffectPositions.Length;
			
						for (int i = 0; i < fountainEffectSinglePositions.Length; i++) {
								
								GameObject singleFountainEffect = Instantiate (perfab_FountainEffect) as GameObject;
								singleFountainEffect.GetComponentInChildren<ParticleEmitter> ().Emit ();
								singleFountainEffect.transform.SetParent (transform);
								singleFountainEffect.transform.position = fountainEffectSinglePositions [i];
						}
				} else {
						enabled = false;
				}
	}
	
	// Update is called once per frame
	void Update () {
				time += Time.deltaTime;
		if (time>minIntervalTime) {
						// Reset on each pass so the search picks the nearest point now, not one
						// remembered from an earlier pass.
						minDistance=float.MaxValue;
						for (int i=0;i<length;i++) {
				// Compares squared distances, which avoids a square root and gives the same
				// nearest point. For example, values 25, 9 and 16 select index 1.
				distance=(fountainEffectPositions[i]-target.position).sqrMagnitude;
				
				if (minDistance>distance) {
					minDistance=distance;
					currentIndex=i;
				}
			}
			tran_FountainEffect.position=fountainEffectPositions[currentIndex];
				time = 0;
				}
	}

	public void AssignSingleData(){
		// Copies only as many positions as the shorter of the two arrays holds.
		for (int i=0;i<fountainEffectSinglePositions.Length && i<singleFountains.Length ;i++) {			
			fountainEffectSinglePositions[i]=singleFountains[i].position;
		}	
	}
	public void AssignData(){
		for (int i=0;i<fountainEffectPositions.Length && i<fountains.Length ;i++) {			
			fountainEffectPositions[i]=fountains[i].position;
		}	
	}
}
