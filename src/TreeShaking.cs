/*
 * Continuously sways a mesh. Each frame it offsets the original UVs by a sine wave and rotates the
 * object around its starting angles. Both use the same phase with a period of about one second.
 */
using UnityEngine;
public class TreeShaking : MonoBehaviour {
	MeshFilter meshFilter;
	Vector2[] meshOriginUV;
	Vector3 originEulerAngles;
	float time;
	public float shakingRange =2f;
	public float eulerAnglesRange =5f;
	
	// Use this for initialization
	void Awake () {
		meshFilter = gameObject.GetComponent<MeshFilter> ();
		
		meshOriginUV=new Vector2[meshFilter.mesh.uv.Length];
		// The original UVs are kept so each frame offsets from them and not from the previous
		// frame.
		meshOriginUV= meshFilter.mesh.uv;
		originEulerAngles = transform.localEulerAngles;
	}

	// Update is called once per frame
	void Update () {
		
		time += Time.deltaTime;
		// Wraps time to 0 after 1 s. At time 0.25 the sine is 1, giving UV offset +shakingRange
		// and +eulerAnglesRange on every axis.
		time = time > 1? 0:time;
		int length = meshOriginUV.Length;
		Vector2[ ] uv=new Vector2[length];
		for (int i=0;i<length;i++) {
			uv[i]=meshOriginUV[i]+Mathf.Sin(2f* Mathf.PI * time)*new Vector2(shakingRange,shakingRange);
		}
		
		meshFilter.mesh.uv = uv; 
		meshFilter.mesh.RecalculateNormals ();
		meshFilter.mesh.RecalculateBounds ();
		
		transform.localEulerAngles =originEulerAngles+ eulerAnglesRange* Mathf.Sin(2f* Mathf.PI * time)*Vector3.one;
	}
}
