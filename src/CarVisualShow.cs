/*
 * Shows how hard the player car's tyres slide: each frame it reads every grounded wheel's forward
 * and sideways slip, lays skid marks where the slip passes its threshold, and keeps the summed skid
 * (totalSkidValue) and its mean over the wheels (detalValue) for CarAudio and the drift
 * achievement.
 */
using UnityEngine;

/// <summary>
/// Shows the car's tyre slide: skid marks and how hard it skids
/// </summary>
public class CarVisualShow : MonoBehaviour {

	public float forwardSkidmarksBegin = 1.5f;	// forward slip where marks begin
	public float forwardSkidmarksRange = 1f;	// and the range over which they reach full depth
	public float sidewaysSkidmarksBegin = 1.5f;
	public float sidewaysSkidmarksRange = 1f;
	public float skidmarksWidth = 0.5f;

	[HideInInspector]
	public float totalSkidValue;	// sum of the four wheels' skid
	[HideInInspector]
	public float detalValue;		// mean skid of the four wheels (0..1)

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
