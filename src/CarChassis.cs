using UnityEngine;

/**
 * 小车 身体类。
 * 该类主要用作 小车 外观的设置 - 显示和隐藏。
 */
public class CarChassis : MonoBehaviour {
	
	// 小车内饰的 Tranform
	public Transform interiorCar;
	// 小车外观的 Tranform
	public Transform exteriorCar;
	
	public Transform steeringWheel;
	public Transform carWheel;
	

	/**
	 * 将小车外观的 灯光缩放因子 Light scale 设置为 0.25.
	 * Set 0.25f to Light scale of CarChassis's exterior appearance. 
	 */
	public void SetLightScale (){
		
		Renderer[] renderers = exteriorCar.gameObject.GetComponentsInChildren<Renderer>();
		
		for(int i=0; i<renderers.Length; i++){
			Material mat = renderers[i].sharedMaterial;
			if ( null != mat ){
				mat.SetFloat("_SHLightingScale", 0.25f);
			}
		}
		
	}
	
	/**
	 * 显示 小车内饰。
	 */
	public void showInteriorCar(){
		interiorCar.gameObject.SetActive(true);
	}
	
	/**
	 * 隐藏 小车内饰。
	 */
	public void hideInteriorCar(){
		interiorCar.gameObject.SetActive(false);
	}
	
	/**
	 * 显示 小车外观。
	 */
	public void showExteriorCar(){
		exteriorCar.gameObject.SetActive(true);
		carWheel.gameObject.SetActive(true);
	}
	
	/**
	 * 隐藏 小车外观。
	 */
	public void hideExteriorCar(){
		exteriorCar.gameObject.SetActive(false);
		carWheel.gameObject.SetActive(false);
	}
	
}
