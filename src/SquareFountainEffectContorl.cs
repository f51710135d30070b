/*
 * Places square fountain particle emitters according to memory quality. At Worst the main emitter
 * is hidden; Low leaves the scene unchanged. Medium spawns a prefab emitter at every second group
 * point, and High spawns one at each point.
 */
using UnityEngine;

public class SquareFountainEffectContorl : MonoBehaviour {
	public Transform[] squareFountainGroup;
	public float intervalDistance=12.6f;
	public ParticleEmitter mainParticleEmitter;
	public ParticleEmitter perfabParticleEmitter;

	// Use this for initialization
	void Start () {
		switch (QuailtyManage.GetGMemoryQuality()) {
				
				case Quality.Worst	:	mainParticleEmitter.gameObject.SetActive(false);
				break;
				case Quality.Low	:	
				break;
				case Quality.Medium	:
				// Steps by two, so indices 0, 2, 4 are used; five points give three emitters.
				for (int i=0;i<squareFountainGroup.Length;i=i+2)
				{
					ParticleEmitter instantiateParticleEmitter=Instantiate(perfabParticleEmitter) as ParticleEmitter;
					instantiateParticleEmitter.transform.SetParent(transform);
					instantiateParticleEmitter.transform.position=squareFountainGroup[i].position;
					instantiateParticleEmitter.emit=true;
				}
				break;
				case Quality.High	:	
			for (int i=0;i<squareFountainGroup.Length;i++)
			{
				ParticleEmitter instantiateParticleEmitter=Instantiate(perfabParticleEmitter) as ParticleEmitter;

				instantiateParticleEmitter.transform.SetParent(transform);
				
				instantiateParticleEmitter.transform.position=squareFountainGroup[i].position;

				instantiateParticleEmitter.emit=true;
			}
				break;
		}
       
	}
}
