/*
 * Plain data pairing an effect transform with a float lifetime.
 */
using UnityEngine;

public class ParticleStruct
{
	//	特效
	public Transform lightPoint;
	//	特效生命
	public float liftTime;
}
