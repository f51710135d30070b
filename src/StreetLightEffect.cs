/*
 * One pooled street light particle effect. play restarts the particles and the timer. After
 * timeAlive seconds it disables itself and asks its controller to deactivate its GameObject.
 */
using UnityEngine;

public class StreetLightEffect : MonoBehaviour {
	public ParticleSystem partEmits;
	float time;
	public float timeAlive=10f;
	public StreetLightEffectControl thisControl;

	public void play(){
		partEmits.Play ();
		time = 0f;
		enabled = true;
	}
	// Update is called once per frame
	void Update () {

		time+=Time.deltaTime;
		if (time > timeAlive) {
						enabled = false;
						if(null!=thisControl)
						    thisControl.recycle(this);
				}
	}
}
