/*
 * Points the _Cubemap and _CubemapR reflections of a list of shared materials at one cubemap when
 * the object starts. The choice follows GlobalData.SceneType: the garage cubemap for Main, the
 * city cubemap for City, Seaport and Mountain, and no change for any other scene type.
 */
using UnityEngine;
using WelveVo;

public class CubeMapSetting : Singleton<CubeMapSetting> {

	public Material[] cudeMapMaterials;

	public Cubemap cityCubemap;
	public Cubemap garageCubemap;

	// Use this for initialization
	void Start () {


		switch (GlobalData.SceneType) {
		case SceneType.Main:
			SettingMaterialCubeMap (garageCubemap);
			break;
		case SceneType.City://城市
			SettingMaterialCubeMap (cityCubemap);
			break;
		case SceneType.Seaport://海港
			SettingMaterialCubeMap (cityCubemap);
			break;
		case SceneType.Mountain://雪山
			SettingMaterialCubeMap (cityCubemap);
			break;
		default:
			break;
		}
	}


    public void SettingMaterialCubeMap(Cubemap _cubemap) {
        for (int carMatCount = cudeMapMaterials.Length, i = 0; i < carMatCount; i++) {
            cudeMapMaterials[i].SetTexture("_Cubemap", _cubemap);
            cudeMapMaterials[i].SetTexture("_CubemapR", _cubemap);
        }
    }


}
