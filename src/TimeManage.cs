using UnityEngine;
/// <summary>
/// Time manage.
/// </summary>
public static class TimeManage
{
    public static void Init()
    {
        ORIGIN_TIME_STAMP = new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks / TICKOFSECONDS;
        if (Application.platform == RuntimePlatform.Android)
        {
            differenceTime = Platform.GetServerTime() - GetTimeSeconds();
            if (Platform.GetServerTime() == 0 || !Platform.CheckNetworkAccess())
            {
                differenceTime = long.Parse(PlayerPrefs.GetString("DIFFERENCETIME", "0"));
            }
            else
            {
                PlayerPrefs.SetString("DIFFERENCETIME", differenceTime.ToString());
            }
        }
        else
        {
            differenceTime = 0;
        }

        if (PlayerPrefs.HasKey("LASTLOGINTIME"))
        {
            lastLoginTime = long.Parse(PlayerPrefs.GetString("LASTLOGINTIME"));
        }
        else
        {
            lastLoginTime = 0;
        }

        nowLoginTime = GetServerTime();

        PlayerPrefs.SetString("LASTLOGINTIME", GetServerTime().ToString());
    }

    /// <summary>
    /// The difference time.
    /// </summary>
    private static long differenceTime;

    /// <summary>
    /// The TICK OF SECONDS.
    /// </summary>
    private static long TICKOFSECONDS = 10000000;

    /// <summary>
    /// The ORIGI n_ TIM e_ STAMP.
    /// </summary>
    static private long ORIGIN_TIME_STAMP;

    /// <summary>
    /// The last login time.
    /// </summary>
    static private long lastLoginTime;

    /// <summary>
    /// The now login time.
    /// </summary>
    private static long nowLoginTime;

    /// <summary>
    /// The day to seconds.
    /// </summary>
    private static long DayToSeconds = 24 * 60 * 60;

    /// <summary>
    /// Gets the time seconds.
    /// </summary>
    /// <returns>The time seconds.</returns>
    public static long GetTimeSeconds()
    {
        return (System.DateTime.Now.Ticks / TICKOFSECONDS - ORIGIN_TIME_STAMP);
    }

    /// <summary>
    /// Gets the server time.
    /// </summary>
    /// <returns>The server time.</returns>
    public static long GetServerTime()
    {
        return (GetTimeSeconds() + differenceTime);
    }

    /// <summary>
    /// Gets the bonus count.
    /// </summary>
    /// <returns>The bonus count.</returns>
    public static int GetBonusCount()
    {
        if (lastLoginTime == 0)
        {
            return -1;
        }

        long count = nowLoginTime / DayToSeconds - lastLoginTime / DayToSeconds;

        return (int)count;
    }
}
