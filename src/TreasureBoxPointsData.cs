/*
 * Loads treasure-box placement points for three scenes, city, seaport and mountain, each from its
 * own bundled text asset. Init reads each asset's text in turn through one shared TextAsset field
 * and unloads each asset before the next load. It then drops the reference, asks Unity to unload
 * unused assets, forces a collection and parses all three texts. Each scene keeps its own point
 * array and count, and the getters return them as shared references.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 宝箱摆放点
/// </summary>
public static class TreasureBoxPointsData {
    /// <summary>
    /// Reused for all three loads; only the text strings survive Init.
    /// </summary>
    private static TextAsset originFileTreasureBoxPoints;
    /// <summary>
    /// Raw text per scene. It stays null when its asset was missing, which LoadDataSingle treats as
    /// no data.
    /// </summary>
    private static string originCtiyDataTreasureBoxPoints = null;
    private static string originSeaportDataTreasureBoxPoints = null;
    private static string originMountainDataTreasureBoxPoints = null;
    /// <summary>
    /// Point counts taken from the first line of each file. A scene whose text is missing keeps a
    /// count of 0.
    /// </summary>
    private static int treasureBoxPoints_City_Number = 0;
    private static int treasureBoxPoints_Seaport_Number = 0;
    private static int treasureBoxPoints_Mountain_Number = 0;

    private static TreasureBoxPointStruct[] Data_TreasureBoxPoints_City;
    private static TreasureBoxPointStruct[] Data_TreasureBoxPoints_Seaport;
    private static TreasureBoxPointStruct[] Data_TreasureBoxPoints_Mountain;

    private static string fileCityPath = "GameData/TreasureBoxPoints_City";
    private static string fileSeaportPath = "GameData/TreasureBoxPoints_Seaport";
    private static string fileMountainPath = "GameData/TreasureBoxPoints_Mountain";

    /// <summary>
    /// 数据模块初始化
    /// </summary>
    public static void Init()
    {
        #region 文本数据
        // 加载城市原始数据
        originFileTreasureBoxPoints = Resources.Load(fileCityPath) as TextAsset;
        if (null != originFileTreasureBoxPoints)
        {
            originCtiyDataTreasureBoxPoints = originFileTreasureBoxPoints.text;
        }

        // 卸载资源
        Resources.UnloadAsset(originFileTreasureBoxPoints);

        // 加载港口原始数据
        originFileTreasureBoxPoints = Resources.Load(fileSeaportPath) as TextAsset;
        if (null != originFileTreasureBoxPoints)
        {
            originSeaportDataTreasureBoxPoints = originFileTreasureBoxPoints.text;
        }

        // 卸载资源
        Resources.UnloadAsset(originFileTreasureBoxPoints);

        // 加载山地原始数据
        originFileTreasureBoxPoints = Resources.Load(fileMountainPath) as TextAsset;
        if (null != originFileTreasureBoxPoints)
        {
            originMountainDataTreasureBoxPoints = originFileTreasureBoxPoints.text;
        }

        // 卸载资源
        Resources.UnloadAsset(originFileTreasureBoxPoints);
        #endregion

        originFileTreasureBoxPoints = null;         // 设置为空
        Resources.UnloadUnusedAssets();
        System.GC.Collect();                        // 强制将对象释放内存

        // 加载数据
        LoadData();
    }

    /// <summary>
    /// 内部方法，解析配置文件
    /// </summary>
    private static void LoadData()
    {
        // Each call fills one scene's array through out and its count through ref, so all three
        // scenes share one parser.
        LoadDataSingle(out Data_TreasureBoxPoints_City, ref treasureBoxPoints_City_Number, originCtiyDataTreasureBoxPoints);
        LoadDataSingle(out Data_TreasureBoxPoints_Seaport, ref treasureBoxPoints_Seaport_Number, originSeaportDataTreasureBoxPoints);
        LoadDataSingle(out Data_TreasureBoxPoints_Mountain, ref treasureBoxPoints_Mountain_Number, originMountainDataTreasureBoxPoints);
    }

    private static void LoadDataSingle(out TreasureBoxPointStruct[] Data_TreasureBoxPoints, ref int treasureBoxPoints_Number, string originDataTreasureBoxPoints)
    {
        // Missing text yields a one-element array whose slot is null while the count stays 0.
        // Callers should loop by the count, not by the array length.
        if (originDataTreasureBoxPoints == null)
        {
            Data_TreasureBoxPoints = new TreasureBoxPointStruct[1];
            return;
        }

        string stringLine = string.Empty;
        string[] stringLines = originDataTreasureBoxPoints.Split('\n');
        string[] stringArray;
        treasureBoxPoints_Number = Int32.Parse(stringLines[0]);
        Data_TreasureBoxPoints = new TreasureBoxPointStruct[treasureBoxPoints_Number];
        for (int i = 0; i < treasureBoxPoints_Number; i++)
        {
            Data_TreasureBoxPoints[i] = new TreasureBoxPointStruct();
            // Offset by one past the count line, so the file must hold at least count+1 lines.
            stringLine = stringLines[i + 1];
            stringArray = stringLine.Split(',');
            if (null != stringLine)
            {
                // IDs follow line order starting at 1, not any value in the file.
                Data_TreasureBoxPoints[i].pointID = i + 1;
                // Columns are grade number, then x, y and z, then group ID.
                Data_TreasureBoxPoints[i].treasureBoxGrade = (TreasureBoxGrade)Int32.Parse(stringArray[0]);
                Data_TreasureBoxPoints[i].position = new Vector3(
                    float.Parse(stringArray[1], CultureInfo.InvariantCulture),
                    float.Parse(stringArray[2], CultureInfo.InvariantCulture),
                    float.Parse(stringArray[3], CultureInfo.InvariantCulture)
                    );
                Data_TreasureBoxPoints[i].groupID = Int32.Parse(stringArray[4]);
            }
        }
    }


    /// <summary>
    /// Valid only after Init; before it, the counts are 0 and the arrays are null.
    /// </summary>
    public static int GetTreasureBoxPoints_City_Number()
    {
        return treasureBoxPoints_City_Number;
    }
    public static int GetTreasureBoxPoints_Seaport_Number()
    {
        return treasureBoxPoints_Seaport_Number;
    }
    public static int GetTreasureBoxPoints_Mountain_Number()
    {
        return treasureBoxPoints_Mountain_Number;
    }
    public static TreasureBoxPointStruct[] GetTreasureBoxPoints_CityData()
    {
        return Data_TreasureBoxPoints_City;
    }
    public static TreasureBoxPointStruct[] GetTreasureBoxPoints_SeaportData()
    {
        return Data_TreasureBoxPoints_Seaport;
    }
    public static TreasureBoxPointStruct[] GetTreasureBoxPoints_MountainData()
    {
        return Data_TreasureBoxPoints_Mountain;
    }
}
