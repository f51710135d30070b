/*
 * Pools the street light effects found as children at Awake and plays them in rotation at
 * requested positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StreetLightEffectControl : MonoBehaviour {
		Queue <StreetLightEffect> queue_StreetLightEffect=new Queue<StreetLightEffect> ();
		
		// Use this for initialization
		void Awake () {
				// Only children active at this point are found, since inactive ones are excluded
				// by default.
				StreetLightEffect[] streetLightEffectArray=gameObject.GetComponentsInChildren<StreetLightEffect>();
				for (int i=0;i<streetLightEffectArray.Length;i++) {
						queue_StreetLightEffect.Enqueue (streetLightEffectArray [i]);
			streetLightEffectArray[i].thisControl=this;
						streetLightEffectArray [i].gameObject.SetActive (false);
				}
		}

		public void Play(Vector3 position){
			// A round-robin pool: the effect is dequeued and enqueued again at once. Once the pool
			// has cycled, Play restarts the oldest effect even if it is still playing. The pool
			// must not be empty.
			StreetLightEffect streetLightEffect = queue_StreetLightEffect.Dequeue() ;
			streetLightEffect.transform.position = position;
			streetLightEffect.gameObject.SetActive (true);
			streetLightEffect.play();
			queue_StreetLightEffect.Enqueue (streetLightEffect);
		}
		public void recycle(StreetLightEffect streetLightEffect){
			streetLightEffect.gameObject.SetActive (false);
		}
}
