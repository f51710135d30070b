/*
 * Turns twinkleObject on and off every interval seconds and does nothing while it is unset; with
 * 0.3, a full on-off cycle takes about 0.6 s.
 */
using UnityEngine;

public class SpecialEffectTwinkleClose : MonoBehaviour {

	private float hastime=0.0f;						//流逝时间
	
	public GameObject twinkleObject;							//闪烁的物体
	
	public float interval=0.30f;
	
	void LateUpdate(){
		//如果闪烁的物体不为空
		if(null==twinkleObject){
			return ;
		}
		
		//开启闪烁功能
		hastime+=Time.deltaTime;
		if(hastime>interval){
			hastime=0.0f;
			if(twinkleObject.activeSelf){
				NGUITools.SetActive(twinkleObject,false);
			}else{
				NGUITools.SetActive(twinkleObject,true);
			}
		}
	}
}
