/*
 * Applies each player car's chosen paint to its shared material. Start indexes the scene cubemaps
 * and the Dodge body textures by asset name. SetPaintColor then reads each car's saved colour ID,
 * finds its colour row, and writes the shader colours, floats and reflection cubemap. Material
 * slot i stands for user car row i + 1 and for PlayerCarManage.CAR_NAME[i], so these orders must
 * agree. SetPaintColor can be rerun after a colour changes.
 */
using UnityEngine;
using System.Collections.Generic;
using WelveVo;

public class CarColorSetting : Singleton<CarColorSetting> {


	public Material[] paintColorMaterials;

	public Texture[] dodgeMainTexs;

	public Cubemap cubemap_Garage;

	public Cubemap[] cubemap_Scenes;


	private Dictionary<string, Cubemap> map_CubemapScenes = new Dictionary<string, Cubemap>();

	private Dictionary<string, Texture> map_DodgeMainTexs = new Dictionary<string, Texture>();


	void Start () {

		for (int i = 0; i < cubemap_Scenes.Length; i++) {
			// Dictionary.Add throws on a repeated key, so each cubemap and texture needs a
			// distinct name.
			map_CubemapScenes.Add (cubemap_Scenes [i].name, cubemap_Scenes [i]);
		}

		for (int i = 0; i < dodgeMainTexs.Length; i++) {
			map_DodgeMainTexs.Add (dodgeMainTexs [i].name, dodgeMainTexs [i]);
		}

		SetPaintColor ();
	}


	public void SetPaintColor(){


		// A car with no user row or no colour row keeps whatever its material already held.
		for (int carCount = paintColorMaterials.Length, i = 0; i < carCount; i++) {

			UserCarStruct userCarItem = Table_UserCar.QueryRow (i + 1);

			if (null != userCarItem) {
				
				// Colour values are stored as 0 to 255 and divided by 255, so (255, 128, 0)
				// becomes (1, about 0.5, 0) with alpha 1.
				CarColorStruct carColorItem = Table_CarColor.QueryRow (userCarItem.carID,userCarItem.carPaintColorID);
				
				if (null != carColorItem) {
					
					//车漆颜色
					paintColorMaterials [i].SetColor ("_ChangeColor", new Color (carColorItem.changeColorR, carColorItem.changeColorG, carColorItem.changeColorB,255)/255);
					//高光颜色
					paintColorMaterials [i].SetColor ("_Specular_Color", new Color (carColorItem.specularColorR, carColorItem.specularColorG, carColorItem.specularColorB,255)/255);
					//高光强度
					paintColorMaterials [i].SetFloat ("_Specular_Intensity", carColorItem.specular_Intensity);
					//光泽度
					paintColorMaterials [i].SetFloat ("_Glossiness", carColorItem.glossiness);
					//反射强度
					paintColorMaterials [i].SetFloat ("_Reflection_intensity", carColorItem.reflection_Intensity);
					
					//菲尼尔强度
					paintColorMaterials [i].SetFloat ("_Fresnel", carColorItem.fresnel);

					//菲尼尔范围
					paintColorMaterials [i].SetFloat ("_Fresnel_intensity", carColorItem.fresnel_Intensity);


					//车库使用cubemap
					if(GlobalData.SceneType == SceneType.Main && carColorItem.useGarageCubemap != 0){
						paintColorMaterials[i].SetTexture("_CubemapD",cubemap_Garage);
					}else{ //非车库场景使用cubemap

						Cubemap _cubemap;

						// A cubemapName missing from the scene cubemaps logs an error and leaves
						// the previous _CubemapD in place.
						if(map_CubemapScenes.TryGetValue(carColorItem.cubemapName,out _cubemap)){

							paintColorMaterials[i].SetTexture("_CubemapD",_cubemap);

						}else{
							Debug.LogError(userCarItem.carID +" "+ userCarItem.carPaintColorID + "" + carColorItem.cubemapName+"  error ...");
						}

					}


					// Dodge需要设置main tex
					if (PlayerCarManage.CAR_NAME [i] == "Dodge") {

						Texture _mainTex;

						// Only the Dodge slot changes _MainTex, chosen by mainTexName. A missing
						// name logs an error and keeps the old texture.
						if(map_DodgeMainTexs.TryGetValue(carColorItem.mainTexName,out _mainTex)){
						
							paintColorMaterials [i].SetTexture ("_MainTex", _mainTex);

						}else{
							Debug.LogError(userCarItem.carID +" "+ userCarItem.carPaintColorID + "" + carColorItem.mainTexName+"  error ...");
						}
					}

				}
			}
		}
	}
}
