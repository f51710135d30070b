/*
 * One pooled water-spray effect. play emits both particle bursts and restarts a timer. After
 * timeAlive seconds, Update disables itself and hands the effect back to its controller, which
 * deactivates it.
 */
using UnityEngine;

public class FireHydrantEffect : MonoBehaviour {

    public ParticleEmitter partEmit_up;
    public ParticleEmitter partEmit_around;
    public FireHydrantEffectControl thisControl;

    public float timeAlive = 10;
    private float time = 0;

    void Update()
    {
        time += Time.deltaTime;

        if (time > timeAlive)
        {
            this.enabled = false;
            if (null != thisControl)
            {
                thisControl.recycle(this);
            }
        }
    }

    public void play()
    {
        partEmit_up.Emit();
        partEmit_around.Emit();

        time = 0;
        this.enabled = true;
    }
}
