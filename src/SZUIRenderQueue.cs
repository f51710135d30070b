/*
 * On Start, sets the render queue of the particle renderer's shared material, then disables itself
 * when runOnlyOnce is set in play mode.
 */
using UnityEngine;

public class SZUIRenderQueue : MonoBehaviour  {
	
	public bool runOnlyOnce;
	public ParticleSystem particleSystem;
	public int renderQueue = 3100;
	
	void Start ()
	{
		particleSystem = gameObject.GetComponent<ParticleSystem>();
		Renderer particleRenderer = particleSystem.renderer;
		if (particleRenderer != null && particleRenderer.sharedMaterial != null) {
			// The material is shared, so every renderer using it gets this queue.
			particleRenderer.sharedMaterial.renderQueue = renderQueue;
		}
		
		if (runOnlyOnce && Application.isPlaying) {
			this.enabled = false;
		}
	}
}
