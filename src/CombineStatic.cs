/*
 * Static-batches all meshes under this object once, in Awake.
 */
using UnityEngine;

public class CombineStatic : MonoBehaviour {

	void Awake () {

        StaticBatchingUtility.Combine(this.gameObject);
    }
}
