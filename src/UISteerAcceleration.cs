/*
 * Exposes a tilt input slider from -1 to 1 in the inspector, and its Update does nothing.
 */
using UnityEngine;

public class UISteerAcceleration : MonoBehaviour {
	[Range(-1f,1f)]
	public float inputAcceleration;
	
	private void Update () {
	}
}
