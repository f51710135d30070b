/*
 * Emits pooled light points that start on a random ring around this object and travel outward.
 * Awake creates maxParticles inactive copies of lightPoint and puts them in the usable list.
 * LateUpdate spawns about EXRate points per second by moving each one from the usable list to the
 * in-use list. It moves every in-use point along its own right axis and returns a point to the
 * usable list once its lifetime reaches startLifeTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEffectScattering : MonoBehaviour {
	private List <ParticleStruct> using_LigtPoints =new List<ParticleStruct>();
	private List <ParticleStruct> usable_LigtPoints =new List<ParticleStruct>();

	public GameObject lightPoint;
	private float time;
	
	public float startLifeTime=2;
	public float startSpeed=4;

	public float minScale=0.5f;
	public float maxScale=2.0f;

	[Range(0, 1)]
	public float minAlpha=0.2f;
	[Range(0, 1)]
	public float maxAlpha=1.0f;
	
	public int maxParticles=60;
	public int EXRate=10;
	
	public float shapeInnerRadius=20.0f;
	public float shapeOuterRadius=100.0f;

	void Awake () {
		for (int i = 0; i < maxParticles; i++) {
			ParticleStruct temStruct =new ParticleStruct();
			GameObject point=Instantiate(lightPoint) as GameObject;
			temStruct.lightPoint=point.transform;
			temStruct.lightPoint.SetParent(transform);
			temStruct.lightPoint.localScale=Vector3.one;
			temStruct.lightPoint.gameObject.SetActive(false);
			usable_LigtPoints.Add(temStruct);
			
		}
		NGUITools.SetActive(lightPoint,false);
	}
	
	void LateUpdate () {
		// With EXRate 10, time passes 1 after about 0.1 s, so about ten points spawn per second;
		// while the pool is empty, nothing spawns.
		time+=Time.deltaTime*EXRate;
		if(time>1)
		{
			time=0;
			createParticle();
		}
		// The loop runs backwards because recycleParticle removes the current element from this
		// list.
		for(int i=using_LigtPoints.Count-1;i>=0;--i)
		{
			using_LigtPoints[i].lightPoint.localPosition+=using_LigtPoints[i].lightPoint.right * Time.deltaTime*startSpeed;
			using_LigtPoints[i].liftTime+=Time.deltaTime;
			if(using_LigtPoints[i].liftTime>=startLifeTime)
			{
				recycleParticle(using_LigtPoints[i]);
			}
		}
		
	}
	
	void createParticle()
	{
		if(usable_LigtPoints.Count>0)
		{
			float radius=shapeInnerRadius+(shapeOuterRadius-shapeInnerRadius)*Random.value;

			// Scale is uniform: minScale 0.5, maxScale 2 and Random.value 0.5 give 1.25.
			usable_LigtPoints[0].lightPoint.localScale=Vector3.one*(minScale+(maxScale-minScale)*Random.value);
			usable_LigtPoints[0].lightPoint.localEulerAngles=new Vector3(0,0,360*Random.value);
			// The rotation is set first so that right points in a random direction, and the point
			// starts radius units out along it; inner 20, outer 100 and Random.value 0.5 give 60.
			usable_LigtPoints[0].lightPoint.localPosition=Vector3.zero+usable_LigtPoints[0].lightPoint.right*radius;
			usable_LigtPoints[0].lightPoint.GetComponent<UIWidget>().alpha=minAlpha+(maxAlpha-minAlpha)*Random.value;
			usable_LigtPoints[0].lightPoint.gameObject.SetActive(true);
			usable_LigtPoints[0].liftTime=0;
			using_LigtPoints.Add(usable_LigtPoints[0]);
			usable_LigtPoints.RemoveAt(0);
		}
	}
	
	private void recycleParticle(ParticleStruct particle)
	{
		if(using_LigtPoints.Remove(particle))
		{
			particle.lightPoint.gameObject.SetActive(false);
			usable_LigtPoints.Add(particle);
		}
	}
}
