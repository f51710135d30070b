/*
 * Shows how hard the player car's tyres slide: each frame it reads every grounded wheel's forward
 * and sideways slip, lays skid marks where the slip passes its threshold, and keeps the summed skid
 * (totalSkidValue) and its mean over the wheels (detalValue) for CarAudio and the drift
 * achievement.
 */
using UnityEngine;

/// <summary>
/// 汽车视觉表现: 轮胎印与打滑程度
/// </summary>
public class CarVisualShow : MonoBehaviour {

	public float forwardSkidmarksBegin = 1.5f;	// 纵向滑移超过此值开始留印
	public float forwardSkidmarksRange = 1f;	// 再超过此范围印记最深
	public float sidewaysSkidmarksBegin = 1.5f;
	public float sidewaysSkidmarksRange = 1f;
	public float skidmarksWidth = 0.5f;

	[HideInInspector]
	public float totalSkidValue;	// 四个车轮打滑程度之和
	[HideInInspector]
	public float detalValue;		// 四个车轮打滑程度的平均(0..1)

	private CarControl m_carControl;
	private CarWheel[] wheels;
	private int[] lastSkidmarks;

	void Start(){
		m_carControl = GetComponent<CarControl>();
		wheels = new CarWheel[]{ m_carControl.carWheelFL, m_carControl.carWheelFR, m_carControl.carWheelBL, m_carControl.carWheelBR };
		lastSkidmarks = new int[]{ -1, -1, -1, -1 };
	}

	void Update(){
		Skidmarks skidmarks = null;
		if(null != SingletonDontDestroy<CarCommonSetting>.Instance){
			skidmarks = SingletonDontDestroy<CarCommonSetting>.Instance.m_skidmarks;
		}

		totalSkidValue = 0f;
		for(int i = 0; i < wheels.Length; i++){
			WheelHit wheelHit;
			float skid = 0f;
			if(wheels[i].getWheelCollider().GetGroundHit(out wheelHit)){
				float forwardSkid = Mathf.Clamp01((Mathf.Abs(wheelHit.forwardSlip) - forwardSkidmarksBegin) / forwardSkidmarksRange);
				float sidewaysSkid = Mathf.Clamp01((Mathf.Abs(wheelHit.sidewaysSlip) - sidewaysSkidmarksBegin) / sidewaysSkidmarksRange);
				skid = Mathf.Max(forwardSkid, sidewaysSkid);
			}
			if(skid > 0f && null != skidmarks){
				lastSkidmarks[i] = skidmarks.AddSkidMark(wheelHit.point, wheelHit.normal, skidmarksWidth, skid, lastSkidmarks[i]);
			}else{
				lastSkidmarks[i] = -1;
			}
			totalSkidValue += skid;
		}
		detalValue = totalSkidValue / wheels.Length;
	}
}
