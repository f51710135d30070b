/*
 * Tracks the player's current garage and a per-garage unlock flag, both persisted in PlayerPrefs.
 * Init loads the flags keyed "GARGEMANAGELUCKSTATE_1" to "GARGEMANAGELUCKSTATE_6" and the saved
 * garage ID (default 1), then resolves that ID through GarageData.
 */
using UnityEngine;

public static class GarageManage
{
    /// <summary>
    /// 车库总数量
    /// </summary>
    public static int GarageCount = 6;

    /// <summary>
    /// The array is sized from GarageCount at static initialisation, and garage ID n uses index
    /// n-1.
    /// </summary>
    private static int[] gargeManageLuckState = new int[GarageCount];
    /// <summary>
    /// 当前车库ID
    /// </summary>
    private static int currentGarageID = 1;

    private static GarageStruct currentGarage = null;

    /// <summary>
    /// 当前玩家所在的车库
    /// </summary>
    public static GarageStruct CurrentGarage
    {
        get
        {
            return currentGarage;
        }
        set
        {
            currentGarage = value;
            // Setting the property also saves the garage's ID, so the assigned value must not be
            // null.
            PlayerPrefs.SetInt("CURRENTGARAGEID", currentGarageID = currentGarage.garageID);
        }
    }

    public static void Init()
    {
        for (int i = 0, length = gargeManageLuckState.Length; i < length; i++)
        {
            string keyGarageManageLuckState = "GARGEMANAGELUCKSTATE_" + (i + 1);

            gargeManageLuckState[i] = PlayerPrefs.GetInt(keyGarageManageLuckState, 0);
        }

        currentGarageID = PlayerPrefs.GetInt("CURRENTGARAGEID", 1);
        CurrentGarage = GarageData.GetGarageData(currentGarageID);
    }

    /// <summary>
    /// 获取当前场景类型
    /// </summary>
    public static SceneType GetCurrentSceneType()
    {
        // Falls back to City when no garage has been set.
        if (currentGarage != null)
        {
            return currentGarage.sceneType;
        }
        return SceneType.City;
    }

    /// <summary>
    /// 获取当前场景名
    /// </summary>
    /// <returns></returns>
    public static string GetCurrentSceneName()
    {
        if (currentGarage != null)
        {
            return currentGarage.senceName;
        }
        return null;
    }

    /// <summary>
    /// 获取指定ID车库的解锁状态
    /// </summary>
    public static bool GetGarageLockState(int garageID)
    {
        // Valid IDs run from 1 to GarageCount; any other ID logs an error and reports false.
        if (garageID <= 0 || garageID > GarageCount)
        {
            Debug.Log("Garage Data Error");
            return false;
        }

        return gargeManageLuckState[garageID - 1] != 0 ? true : false;
    }

    /// <summary>
    /// 设置指定车库的解锁状态
    /// </summary>
    public static void SetGarageLockState(int garageID, bool state = true)
    {
        if (garageID <= 0 || garageID > GarageCount)
        {
            Debug.Log("Garage Data Error");
            return;
        }

        // The slot is always set to 1. The state argument only decides whether SaveData writes all
        // six slots to PlayerPrefs now.
        gargeManageLuckState[garageID - 1] = 1;

        if (state) SaveData();
    }

    private static void SaveData()
    {
        for (int i = 0, length = gargeManageLuckState.Length; i < length; i++)
        {
            string keyGarageManageLuckState = "GARGEMANAGELUCKSTATE_" + (i + 1);

            PlayerPrefs.SetInt(keyGarageManageLuckState, gargeManageLuckState[i]);
        }
    }
}
