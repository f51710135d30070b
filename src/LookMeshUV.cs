/*
 * Logs every UV coordinate of this object's mesh once at Start.
 */
using UnityEngine;

public class LookMeshUV : MonoBehaviour {

	public Mesh mesh;

	// Use this for initialization
	void Start () {
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		for (int i = 0; i < mesh.uv.Length; i++)
		{
			Debug.Log(mesh.uv[i]);
		}
	}
}
