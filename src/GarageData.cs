/*
 * Loads garage records from a bundled text asset once and serves them by one-based garage ID. Init
 * keeps the asset's text, unloads the asset and parses it. The text has one line per garage,
 * GarageManage.GarageCount lines in all, with no header.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 车库数据, 主要包含车库所在的场景名和Car在场景的初始坐标值
/// </summary>
public static class GarageData
{
	private static GarageStruct[] Data_Garages;
	private static string originDataGarage = null;

    /// <summary>
    /// 数据模块初始化，其他模块调用
    /// </summary>
	public static void Init()
    {
        TextAsset originFileGarage = Resources.Load("GameData/GarageData") as TextAsset;
        if (null != originFileGarage)
        {
            originDataGarage = originFileGarage.text;
        }
        Resources.UnloadAsset(originFileGarage);
        originFileGarage = null;
        LoadData();
    }

    /// <summary>
    /// 私有方法，解析配置文件
    /// </summary>
	private static void LoadData()
	{
		// Missing or empty text leaves Data_Garages unassigned.
		if (string.IsNullOrEmpty(originDataGarage))
		{
			return;
		}
		Data_Garages = new GarageStruct[GarageManage.GarageCount];
		string stringReader = null;
		string[] stringLines = originDataGarage.Split('\n');
		string[] stringArray;
		for (int i = 0; i < GarageManage.GarageCount; i++)
		{
			Data_Garages[i] = new GarageStruct();
			stringReader = stringLines[i];
			stringArray = stringReader.Split(',');
			Data_Garages[i].garageID = i + 1;
			Data_Garages[i].senceName = stringArray[0];
			// Columns are scene name, scene type number, position x, y, z in columns 2 to 4, and
			// Euler angles in columns 5 to 7.
			Data_Garages[i].sceneType = (SceneType)Int32.Parse(stringArray[1]);
			Data_Garages[i].originPosition = new Vector3(float.Parse(stringArray[2], CultureInfo.InvariantCulture), float.Parse(stringArray[3], CultureInfo.InvariantCulture), float.Parse(stringArray[4], CultureInfo.InvariantCulture));
			Data_Garages[i].originEulerAngles = new Vector3(float.Parse(stringArray[5], CultureInfo.InvariantCulture), float.Parse(stringArray[6], CultureInfo.InvariantCulture), float.Parse(stringArray[7], CultureInfo.InvariantCulture));
		}
	}

    /// <summary>
    /// 获取车库的数据
    /// </summary>
	public static GarageStruct GetGarageData(int garageID)
	{
		// The ID must lie in 1..GarageCount; any other value returns null.
		if (garageID <= 0 || garageID > GarageManage.GarageCount)
		{
			return null;
		}
		return Data_Garages[garageID - 1];
	}
}
