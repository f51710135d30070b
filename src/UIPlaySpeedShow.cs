/*
 * Each frame, copies gear and speed from the car's gear detector into labels and sizes a speed bar
 * up to 187 wide. The labels use strings cached in Awake, so speed must stay within 0 to 599 and
 * gear within -1 to 6.
 */
using UnityEngine;

public class UIPlaySpeedShow : MonoBehaviour {
	public UILabel lab_maxSpeed;
	public UILabel lab_gearNum;
	public UISprite spr_maxSpeed;
	
	public CarGearDetect m_carGearDetect;

	//当前档位
	private int currentGearNum = 0;
	//当前时速
	private float speedKMP = 0f;
	
	//每一档的最高时速
	private static float[] upGearValue = new float[]{1f, 30f, 60f, 85f, 120f, 150f, 200f, 300f};
	//每一挡的最低时速
	private static float[] downGearValue = new float[]{1f, 25f, 50f, 75f, 90f, 130f, 170f, 250f};
	
	//时速显示
	private string[] strSpeed;
	//档位显示
	private string[] strGear;

	private void Awake () {
		//由时速得到的显示字符串
		strSpeed = new string[600];
		for(int i = 0; i < 600 ; i ++){
			strSpeed[i] = string.Format("{0:0}", i);
		}
		//档位显示
		strGear = new string[8];
		for(int i = 0; i < 8 ; i ++){
			// Gear -1 lands on entry 0 and shows R. Any other gear g shows g itself, because the
			// lookup adds one and this entry subtracts one.
			strGear[i] = i == 0 ? "R" : string.Empty + (i - 1);
		}
	}
		
	private void LateUpdate () {
		if(null != m_carGearDetect){
			currentGearNum = m_carGearDetect.currentGearNum;
			speedKMP = m_carGearDetect.speedKMP;
			
			lab_maxSpeed.text = strSpeed[(int)speedKMP];
			lab_gearNum.text = strGear[currentGearNum + 1];
			
			//更改条状显示的UI
			if(currentGearNum > 0){
				// Example for gear 2 at 70 km/h: (70 - 25) / (85 - 25) + 0.35 = 1.1, which is
				// clamped to 1, giving a full 187 width.
				float fillAmout = Mathf.Clamp01((speedKMP - downGearValue[currentGearNum - 1])/(upGearValue[currentGearNum + 1] - downGearValue[currentGearNum - 1]) + 0.35f );
				spr_maxSpeed.width = (int)(fillAmout*187);
			}else if(currentGearNum == -1){
				// Reverse fills over 0 to 60 km/h from a 0.1 base, so 30 km/h gives 0.6 and a
				// width of 112.
				float fillAmout = Mathf.Clamp01(speedKMP/60 + 0.1f );
				spr_maxSpeed.width = (int)(fillAmout*187);
			}else{
				spr_maxSpeed.width = 0;
			}
		}		
	}
}
