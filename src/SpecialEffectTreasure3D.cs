/*
 * Sends a set of particle systems along quadratic Bezier curves, from random spots around a screen
 * position to tran_EndPosition. startUpEffect converts both points into this object's local space,
 * scatters each system within brithRange of the start, picks a random control point for each, and
 * resets time. LateUpdate then moves the systems, each starting 0.15 later than the one before,
 * and hides them once the last has arrived.
 */
using UnityEngine;

public class SpecialEffectTreasure3D : MonoBehaviour {
	public Vector3 brithPosition;				//出生的位置
	public Vector3 endPosition;					//结束的位置

	public Transform tran_EndPosition;

	public ParticleSystem[] systemReturns;
	private int systemReturnLength;
	private Vector3[] returnBrithPositions;		//第二次爆炸返回点的值
	private Vector3[] returnCenter;
	public float brithRange=100;		//产生之前界点的一个范围
	
	public float returnTime=0.5f;		//返回的时间
	private float time;

	//****************
	// Unity API
	//***************
	void Awake (){	

		systemReturnLength=systemReturns.Length;
		returnBrithPositions=new Vector3[systemReturnLength];
		returnCenter=new Vector3[systemReturnLength];
		for (int i = 0; i < systemReturnLength; i++) {
			systemReturns[i].gameObject.SetActive(false);
		}

		time=3;
	}

	void LateUpdate () {
		// Each curve takes returnTime seconds and system i is delayed by 0.15 of that, so 4
		// systems with returnTime 0.5 run until time 1.6, about 0.8 s.
		if(time<1+0.15f*systemReturnLength)
		{
			time+=Time.deltaTime*(1/returnTime);
			for(int i=0;i<systemReturnLength;i++)
			{
				// 二阶贝塞尔 B(t) =P_0*t^2+2*t*(1-t)*P_1+P_2*(1-t)^2 , 0 ≤ t ≤ 1}
				// Wikipedia.
				systemReturns[i].transform.localPosition=
					BezierCurve.SecondCurve(Mathf.Clamp01( time-0.15f*i),
					                        returnBrithPositions[i],endPosition,returnCenter[i]);
			}
		}
		else{
			for (int i = 0; i < systemReturnLength; i++) {
				systemReturns[i].gameObject.SetActive(false);
			}
		}
	}
	
	
	public void startUpEffect(Vector3 position)
	{
		// The input is a screen position, which the UI camera turns into world space before it is
		// converted into this object's local space.
		brithPosition=transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(position));
		endPosition=transform.InverseTransformPoint(tran_EndPosition.position);
	
		for (int i = 0; i < systemReturnLength; ++i) {
			Vector2 circlePostion=UnityEngine.Random.insideUnitCircle;
			returnBrithPositions[i]=brithPosition+new Vector3(circlePostion.x,circlePostion.y,0)*brithRange;
			systemReturns[i].transform.localPosition=returnBrithPositions[i];
			systemReturns[i].gameObject.SetActive(true);

			returnCenter[i]=BezierCurve.getSecondCurveMiddlePos(endPosition,returnBrithPositions[i],UnityEngine.Random.value*0.6f,(UnityEngine.Random.value-0.5f)*2,0);
		}
		
		time=0;
	}
}
