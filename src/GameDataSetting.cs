/*
 * Runs GameData.Init once per process, on the first Awake of any instance. The static flag makes
 * later instances and scene reloads skip it.
 */
using UnityEngine;
/// <summary>
/// 游戏Data入口
/// </summary>
public class GameDataSetting : MonoBehaviour
{
    /// <summary>
    /// 游戏数据DLC是否完成初始化
    /// </summary>
    public static bool ISGameDataSetting = false;

    void Awake()
    {
        if (!ISGameDataSetting)
        {
            GameData.Init();
            ISGameDataSetting = true;
        }
    }
}
