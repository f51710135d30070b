/*
 * Plays a two-stage burst of light points around an expanding ring. startUpEffect places the ring
 * 150 units above the given position and gives each of the lightCount pooled points a random
 * rotation, alpha, offset within circleRange, and scale, then sets time to 0. LateUpdate spreads
 * the points out over timeSpread seconds while the ring grows and fades. It then drifts and
 * shrinks the points toward endPosition over timeAlive seconds, and finally hides everything and
 * disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEffectTreasure2D : MonoBehaviour {

	public Vector3 brithPosition;
	public Vector3 endPosition;		//结束时候的位置
	
	public GameObject lightPoint;
	
	public float circleRange=50;		//光点出生的范围
	private float time;
	
	public float minScale=0.5f;
	public float maxScale=2.0f;
	
	public float minAlpha=0.4f;
	public float maxAlpha=1.0f;

	public int lightCount=20;
	private List<GameObject> list_LigtPoints=new List<GameObject>();
	private List<Vector3> list_LigtPointPositions=new List<Vector3>();

	private List<Vector3> list_LigtPointScales=new List<Vector3>();

	public UIWidget aperture;
	
	public float timeSpread=1;
	public float timeAlive=5;

	//**********************
	// Unity API
	//**********************
	void Awake () {
		for (int i = 0; i < lightCount; i++) {
			GameObject point=Instantiate(lightPoint) as GameObject;
			point.transform.SetParent(transform);
			point.transform.localPosition=Vector3.zero;
			point.transform.localScale=Vector3.zero;
			list_LigtPoints.Add(point);
		}
		NGUITools.SetActive(lightPoint,false);
		NGUITools.SetActive(aperture.gameObject,false);

		// Starting past 2 makes the first LateUpdate hide the points and disable the component
		// until startUpEffect is called.
		time=5;
	}

	void LateUpdate () {
		if(time<1)
		{
			time+=Time.deltaTime*(1/timeSpread);

			//上升光效的缩放形式是符合正弦定律的
			float factor=Mathf.Sin(Mathf.PI*0.5f*time);
			// With sine easing and timeSpread 1, factor is sin(π/4) ≈ 0.71 at 0.5 s, so the points
			// are 71% of the way out. Points reach 0.8 of their chosen scale in this stage.
			for(int i=0;i<lightCount;++i)
			{
				list_LigtPoints[i].transform.localScale=Vector3.Lerp(Vector3.zero,0.800f*list_LigtPointScales[i],factor);
				list_LigtPoints[i].transform.localPosition=
					Vector3.Lerp(brithPosition+Vector3.zero,brithPosition+list_LigtPointPositions[i],factor);
			}
			
			aperture.transform.localScale=Vector3.Lerp(Vector3.zero,Vector3.one,factor);
			//光圈是先放大然后完全淡化
			aperture.alpha=Mathf.Lerp(1,0,factor);

		}
		else if(time<2)
		{
			// Here time runs from 1 to 2, so this stage lasts timeAlive seconds; the 1-cos easing
			// starts slowly and gives about 0.29 at time 1.5.
			time+=Time.deltaTime*(1/timeAlive);

			//光效移动的符合余弦定律的形式移动，渐变形式符合余弦定律
			float factor=1-Mathf.Cos(Mathf.PI*0.5f*(time-1));
			for(int i=0;i<lightCount;++i)
			{
				// This stage starts from each point's full chosen scale and its full offset from
				// brithPosition.
				list_LigtPoints[i].transform.localScale=Vector3.Lerp(list_LigtPointScales[i],Vector3.zero,factor);
				list_LigtPoints[i].transform.localPosition=Vector3.Lerp(brithPosition+list_LigtPointPositions[i],endPosition,factor);
			}
		}
		else{
			for(int i=0;i<lightCount;++i)
			{
				list_LigtPoints[i].gameObject.SetActive(false);
			}
			NGUITools.SetActive(aperture.gameObject,false);
			enabled=false;
		}
	}

	public void startUpEffect(Vector3 position)
	{
		brithPosition=position+new Vector3(0,150,0);
		NGUITools.SetActive(aperture.gameObject,true);
		aperture.gameObject.transform.localPosition=brithPosition;
		
		time=0;

		// The lists are cleared and refilled in point order so that entry i belongs to point i in
		// LateUpdate.
		list_LigtPointPositions.Clear();
		list_LigtPointScales.Clear();

		for(int i=0;i<lightCount;++i)
		{
			list_LigtPoints[i].gameObject.SetActive(true);
			list_LigtPoints[i].transform.localEulerAngles=new Vector3(0,0,Random.value*360);
			// Each pooled point needs a UITexture component to take this alpha.
			list_LigtPoints[i].GetComponent<UITexture>().alpha=minAlpha+(maxAlpha-minAlpha)*Random.value;
			Vector2 circlePostion=UnityEngine.Random.insideUnitCircle;
			list_LigtPointPositions.Add(circleRange*new Vector3(circlePostion.x,circlePostion.y,0));
			list_LigtPointScales.Add(Vector3.one*(minScale+(maxScale-minScale)*Random.value));
		}
		this.enabled=true;
	}
}
