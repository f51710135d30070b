/*
 * Keeps a fixed pool of fire-hydrant effects, created in Awake and reused in turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireHydrantEffectControl : MonoBehaviour {

    public FireHydrantEffect prefabFireHydrantEffect;

    public int MaxFireHydrantEffectCount = 5;

    private Queue<FireHydrantEffect> queue_FireHydrantEffect = new Queue<FireHydrantEffect>();

    void Awake()
    {
        if (null == prefabFireHydrantEffect)
            return;
        
        // The pool is filled only when a prefab is set. With no prefab, or a count of zero, the
        // queue stays empty and Play's Dequeue throws.
        for (int i = 0; i < MaxFireHydrantEffectCount; i++)
        {
            FireHydrantEffect temp = Instantiate(prefabFireHydrantEffect) as FireHydrantEffect;
            queue_FireHydrantEffect.Enqueue(temp);
            temp.transform.SetParent(this.transform);
            temp.thisControl = this;
            temp.gameObject.SetActive(false);
        }
    }

    public void Play(Vector3 position)
    {
        FireHydrantEffect temp = queue_FireHydrantEffect.Dequeue();
        temp.transform.position = position;
        temp.gameObject.SetActive(true);
        temp.play();
        // The effect goes straight back to the end of the queue, so with 5 effects a sixth crash
        // restarts the oldest one even if it is still spraying.
        queue_FireHydrantEffect.Enqueue(temp);
    }

    public void recycle(FireHydrantEffect fireHydrantEffect)
    {
        fireHydrantEffect.gameObject.SetActive(false);
    } 
}
