/*
 * Holds global settings in static fields and persists them with PlayerPrefs. Init must run first:
 * it initialises the data managers in a fixed order and then replaces the in-memory defaults with
 * stored values. Getters read memory only. Setters write both memory and PlayerPrefs, and music
 * and sound changes are announced through their events.
 */
using UnityEngine;
public static class GameData
{
    public delegate void VoidDelegate();

    #region 游戏参数 Global data

    /// <summary>
    /// 游戏车一共的数量
    /// </summary>
    public static int MAX_CAR_COUNT = 8;

    /// <summary>
    /// 当前玩家的选择汽车
    /// </summary>
    private static int playerCarID = 1;

    /// <summary>
    /// 游戏音效是否打开
    /// </summary>
    private static int soundState = 1;
    /// <summary>
    /// 游戏音乐是否打开
    /// </summary>
    private static int musicState = 1;
    /// <summary>
    /// 更多游戏是否开启
    /// </summary>
    private static int moreGameState = 1;

    /// <summary>
    /// 改变音乐状态事件
    /// </summary>
    public static VoidDelegate OnChangeMusicState;
    /// <summary>
    /// 改变声音状态事件
    /// </summary>
    public static VoidDelegate OnChangeSoundState;

    #endregion

    #region Inititalization


    /// <summary>
    /// 游戏declaration初始化，初始化所有数据相关
    /// </summary>
    public static void Init()
    {
        TimeManage.Init();

        PlayerPossessData.Init();

        WelveVo.DataManager.Init();
        TutorialManage.Init();

        FlashSaleManage.Init();
        DailyBonusManage.Init();
        TreasureBoxManage.Init();
        TreasureBoxBrithManage.Init();
        DailyGiftManage.Init();
        AchievementManage.Init();
        GarageManage.Init();

        // The field initialisers act as first-run defaults for the PlayerPrefs reads that follow:
        // car 1, with music, sound and more-game all on.
        MovieAdsManage.Init();

        //汽车ID
        playerCarID = PlayerPrefs.GetInt("PLAYERCARID", playerCarID);
        //音乐状态
        musicState = PlayerPrefs.GetInt("MUSICSTATE", musicState);
        //音效状态
        soundState = PlayerPrefs.GetInt("SOUNDSTATE", soundState);
        //更多游戏
        moreGameState = PlayerPrefs.GetInt("MOREGAMESTATE", moreGameState);
    }

    #endregion

    #region Get Data
    /// <summary>
    /// 返回玩家选择的汽车车号
    /// </summary>
    public static int GetPlayerCarID()
    {
        return playerCarID;
    }

    /// <summary>
    /// 返回游戏音乐状态
    /// </summary>
    public static bool GetMusicState()
    {
        // States are stored as ints, where 1 means on and any other value reads as off.
        return musicState == 1;
    }

    /// <summary>
    /// 返回游戏音效状态
    /// </summary>
    public static bool GetSoundState()
    {
        return soundState == 1;
    }

    /// <summary>
    /// 获取是否开启更多游戏
    /// </summary>
    /// <returns></returns>
    public static bool GetMoreGameState()
    {
        return moreGameState == 1;
    }
    #endregion

    #region Set Data

    /// <summary>
    /// 设置汽车ID
    /// </summary>
    public static void SetPlayerCarID(int newPlayerCarID)
    {
        playerCarID = newPlayerCarID;
        PlayerPrefs.SetInt("PLAYERCARID", playerCarID);
    }

    /// <summary>
    /// 设置游戏音乐状态
    /// </summary>
    public static void SetMusicState(bool state)
    {
        // The assignment inside the call updates the field and saves it in one step. Listeners are
        // notified only after both are done.
        PlayerPrefs.SetInt("MUSICSTATE", musicState = (state ? 1 : 0));
        if (OnChangeMusicState != null) OnChangeMusicState();
    }

    /// <summary>
    /// 设置游戏音效状态
    /// </summary>
    public static void SetSoundState(bool state)
    {
        PlayerPrefs.SetInt("SOUNDSTATE", soundState = (state ? 1 : 0));
        if (OnChangeSoundState != null) OnChangeSoundState();
    }

    //不管谁来调用都是False
    public static void SetMoreGameState(bool state = false)
    {
        // Writes 0 to both the field and PlayerPrefs, so GetMoreGameState returns false from then
        // on, including after the next Init.
        PlayerPrefs.SetInt("MOREGAMESTATE", moreGameState = 0);
    }

    #endregion

}
