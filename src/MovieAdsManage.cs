/*
 * Spaces out rewarded video ads. The time of the last completed ad is kept in memory and in
 * PlayerPrefs, and each check compares it with TimeManage.GetServerTime against an interval of 300
 * in that clock's units. Init must run first, and until one ad completes every check reports
 * ready.
 */
using UnityEngine;



/// <summary>
/// 帮助管理播放影片广告冷却时间
/// </summary>
public static class MovieAdsManage {

	/// <summary>
	/// 上次播放时的时间戳
	/// </summary>
	static long lastSincePlayMovieAds;

	// 间隔时间
	static long IntervalTime = 300;


	static bool firstPlayMovieAds = true;


	public static void Init(){

		firstPlayMovieAds = !PlayerPrefs.HasKey ("FIRSTPLAYMOVIEADS");
		
		// With no saved timestamp the current server time is used.
		lastSincePlayMovieAds = long.Parse (PlayerPrefs.GetString ("LASTSINCEPLAYMOVIEADS", TimeManage.GetServerTime ().ToString ()));
	}


	public static void OnSuccessPlayeMovieAds(){ // 成功播放影片结束回调


		lastSincePlayMovieAds = TimeManage.GetServerTime ();

		firstPlayMovieAds = false;
		
		PlayerPrefs.SetInt ("FIRSTPLAYMOVIEADS", 0);

		PlayerPrefs.SetString ("LASTSINCEPLAYMOVIEADS", lastSincePlayMovieAds.ToString ());
	}


	// 检测是否可以判断下次影片
	public static bool IsReadyPlayNextMovie(){

		if (firstPlayMovieAds)
			return true;


		// For example, a last play at 1000 and a server time of 1120 leave 300 - 120 = 180, so the
		// ad is not ready. Zero or less means the wait is over.
		long remindTime = IntervalTime - (TimeManage.GetServerTime () - lastSincePlayMovieAds);

		return remindTime <= 0;
	}

	// 获取下次影片的剩余时间
	public static long GetRemindTime(){

		if (firstPlayMovieAds)
			return 0;

		return IntervalTime - (TimeManage.GetServerTime () - lastSincePlayMovieAds);
	}


	// 检测是否可以判断下次影片 并输出剩余时间
	public static bool IsReadyPlayNextMovie(out long remindTime){


		if (firstPlayMovieAds) {
			remindTime = 0;
			return true;
		}
		
		
		remindTime = IntervalTime - (TimeManage.GetServerTime () - lastSincePlayMovieAds);

		return remindTime <= 0;
	}


}
