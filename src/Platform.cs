/*
 * Connects the game to the Android activity and keeps one persistent Platform instance. Most
 * static methods forward to a named method on currentActivity through AndroidJavaObject.Call, and
 * return a fixed fallback when no activity is set, as happens in debug builds. Public instance
 * methods handle purchase, ad-close and ad results by invoking registered delegates or the shop
 * managers. The class also tracks a daily bonus counter in PlayerPrefs against server time, and
 * saves screenshots as PNG files.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public delegate void OnFullSCreenExitClosedListener();
public delegate void OnUnityAdsCallBackListener();

public class Platform : MonoBehaviour
{
	#region 回调监听
    /// <summary>
    /// Invoked by HideFullScreenSmallFromAndroid when any listener is registered. Registering the
    /// same delegate twice makes it run twice.
    /// </summary>
    private OnFullSCreenExitClosedListener onFullSCreenExitClosed;
    public void RegisterFullScreenExitClosedListener(OnFullSCreenExitClosedListener action)
    {
        onFullSCreenExitClosed += action;
    }
    public void UnRegisterFullScreenExitClosedListener(OnFullSCreenExitClosedListener action)
    {
        onFullSCreenExitClosed -= action;
    }

    /// <summary>
    /// A separate listener list, invoked by HideAdmobFullScreenSmallFromAndroid.
    /// </summary>
    private OnFullSCreenExitClosedListener onAdmobFullSCreenExitClosed;
    public void RegisterAdmobFullScreenExitClosedListener(OnFullSCreenExitClosedListener action)
    {
        onAdmobFullSCreenExitClosed += action;
    }
    public void UnRegisterAdmobFullScreenExitClosedListener(OnFullSCreenExitClosedListener action)
    {
        onAdmobFullSCreenExitClosed -= action;
    }

	/// <summary>
	/// Invoked with no arguments by UnityAdsCallBack, whatever state string arrives.
	/// </summary>
	private OnUnityAdsCallBackListener onUnityAdsCallBackListener;
	public void RegisterOnUnityAdsCallBackListener(OnUnityAdsCallBackListener listener)
	{
		onUnityAdsCallBackListener += listener;
	}
	public void UnRegisterOnUnityAdsCallBackListener(OnUnityAdsCallBackListener listener)
	{
		onUnityAdsCallBackListener -= listener;
	}

	#endregion

	/// <summary>
	/// Seconds in one day, 86400. The bonus code divides server time by this to get day numbers, so
	/// it treats that time as seconds.
	/// </summary>
	private const long XDAY = 24 * 60 * 60;

	/// <summary>
	/// Each SKU's position matches its entry in adsFree. CreateBilling also sends the whole list to
	/// the activity, joined with '#'.
	/// </summary>
	public static string[] coinSkus =
	{
		"diamond_199" ,
		"diamond_499" ,
		"diamond_999" ,
		"diamond_1999" ,
		"diamond_4999" ,
		"diamond_9999" ,
		"flashsale_499" ,
		"flashsale_999" ,
		"flashsale_1999" 
	};
	public static int[] coinCount =
	{
		5000 ,
		13000,
		30000 ,
		65000 ,
		170000 ,
		350000 ,
		5000 ,
		13000 ,
		30000 ,
		65000 ,
		170000 ,
		350000 
	};
	/// <summary>
	/// Looked up by the purchased SKU's index in coinSkus. Every SKU except the first also turns on
	/// ad-free.
	/// </summary>
	public static bool[] adsFree =
	{
		false,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true
	};

	/// <summary>
	/// Set by Awake or by the Instance getter, and cleared in OnApplicationQuit.
	/// </summary>
	private static Platform _instance;
	
	#region 一切游戏外界的都交给Java
	
	/// <summary>
	/// Static, so every Platform method shares them. currentActivity is null before Init runs, and
	/// Init sets it to null in debug builds. While it is null, every Java call is skipped and the
	/// method returns its fallback.
	/// </summary>
	public static AndroidJavaClass jc;
	public static AndroidJavaObject currentActivity;
	
	/// <summary>
	/// A null or unlisted SKU does nothing. A listed SKU notifies the flash-sale and shop managers
	/// with the SKU, then turns on ad-free if its adsFree entry is true. Only the first match is
	/// handled.
	/// </summary>
	public void OnPurchaseSuccess(string skuId)
	{
		Debug.Log ("on purchase success: " + skuId);
		if(skuId == null)
		{
			return;
		}
		for(int i = 0; i < coinSkus.Length; i++)
		{
			if(skuId.Equals (coinSkus[i]))
			{
				FlashSaleManage.OnPurchaseFlashSaleSuccessListener (skuId);
				ShopManage.OnPurchaseDiamondSuccessListener (skuId);
			    if(adsFree[i])
				{
					//set ads free
					SetAdsFree ();
				}
				break;
			}
		}
	}
	// when admob listen to on close event, this function will be called
    //full from admob or facebook both can reslove.
	public void HideFullScreenSmallFromAndroid()
	{
		Debug.Log ("hide fullScreen small");
     
		// Skipped when no listener is registered, because invoking a null delegate would throw.
		if(onFullSCreenExitClosed != null)
		{
            onFullSCreenExitClosed();
		}
	}


    public void HideAdmobFullScreenSmallFromAndroid()
    {
        Debug.Log("Hide Admob FullScreen");
        if (onAdmobFullSCreenExitClosed != null)
        {
            onAdmobFullSCreenExitClosed();
        }
    }
    public static Platform Instance
    {
        get
        {
            // Looks for an existing Platform first, and creates one only if none is in the scene.
            // AddComponent runs the new component's Awake, which sets _instance and does the
            // setup.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Platform)) as Platform;
                if (_instance == null)
                {
                    _instance = new GameObject("Platform").AddComponent<Platform>();
                    // call DontDestroyOnLoad()
                    // 告诉Unity该对象为长生命,不要在加载下一个场景时删除此对象
                    // 注意：已经加载的场景上又被DontDestroyOnLoad() 调用为  “被附加”
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }

            return _instance;
        }
    }

    #region MonoBehaviour
    /// <summary>
    /// The first instance claims _instance and survives scene loads. A later instance destroys its
    /// own GameObject and returns before any setup. Init must run before CreateBilling, which needs
    /// currentActivity.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (this != _instance)
            {
                Debug.LogWarning("There is already an instance created (" + _instance.name + "). Destroying new one.");
                Destroy(gameObject);
                return;
            }
        }
		Debug.Log ("Platform Awake========");
        Init();
		InitDailyBonus ();
		CreateBilling ();
    }
	
    #endregion

    public void Test()
    {
        Debug.Log("platform shit!");
    }

	//Android
	private void Init()
	{
        Debug.Log("**************Platform Unity Init:" + Debug.isDebugBuild);

		if(Debug.isDebugBuild)
		{
			currentActivity = null;
			return;
		}

        // The activity is fetched once and reused by every later call.
        if (currentActivity == null)
        {
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		Debug.Log ("**************Platform Unity InitX:"+currentActivity);
	}

	public void CreateBilling()
	{
		Debug.Log ("Platform creteBilling");
		if(currentActivity != null)
		{
			// The activity receives a single string such as
			// "diamond_199#diamond_499#...#flashsale_1999".
			currentActivity.Call ("internalCreateBilling", string.Join("#", coinSkus));
		}
	}
	
	public static void Billing(string skuid)
	{
		Debug.Log("Platform Billing >_< id:[" + skuid + "]");
		if (currentActivity != null)
		{
			currentActivity.Call("internalBilling", skuid);
		}
	}

	public static void ShowFeatureView()
	{
		Debug.Log("Platform ShowFeatureView >_<");
		if (currentActivity != null)
		{
			currentActivity.Call ("internalShowFeatureView");
		}
	}

	public static void HideFeatureView()
	{
		Debug.Log("Platform HideFeatureView >_<");
		if (currentActivity != null)
		{
			currentActivity.Call ("internalHideFeatureView");
		}
	}

    public static bool IsFullScreenSmallReady()
	{
		Debug.Log("Platform IsFullScreenSmallReady >_<");
		if (currentActivity != null)
		{
			return currentActivity.Call<bool>("internalIsFulScreenSmallReady");
		}
		return false;
	}

    public static bool IsFullScreenSmallShowing()
	{
		Debug.Log("Platform IsFullScreenSmallShowing >_<");
		if (currentActivity != null)
		{
			return currentActivity.Call<bool>("internalIsFullScreenSmallShowing");
		}
		return false;
	}

    public static void ShowFullScreenExitSmall()
    {
		Debug.Log("Platform ShowFullScreenExitSmall >_<");
		if (currentActivity != null)
		{
            // Calls the activity method named ShowBoard, not one matching this method's name.
            currentActivity.Call("ShowBoard");
		}
	}

    public static void ShowFullScreenSmall()
    {
		Debug.Log("Platform ShowFullScreenSmall >_<");
		if (currentActivity != null)
		{
            // Calls the activity method named ShowAdmobs.
            currentActivity.Call("ShowAdmobs");
		}
	}

    public static void HideFullScreenSmall()
	{
		Debug.Log("Platform HideFullScreenSmall >_<");
		if (currentActivity != null)
		{
            currentActivity.Call("internalHideFullScreenSmall");
		}
	}

    public static bool IsAdsFree()
	{
		Debug.Log ("Platform IsAdsFree >_<"+currentActivity);
		if (currentActivity != null)
		{
			bool value = currentActivity.Call<bool>("internalIsAdsFree");
			return value;
		}
		return false;
	}

    public static void SetAdsFree()
	{
		Debug.Log ("Platform SetAdsFree >_<"+currentActivity);
		if (currentActivity != null)
		{
			currentActivity.Call("setAdsFree", true);
		}
	}

	/// <summary>
	/// Returns -1 when no activity is set.
	/// </summary>
	public static long GetTimeLeft()
	{
		if(currentActivity != null)
		{
			long value = currentActivity.Call<long>("internalGetTimeLeft");
			return value;
		}
		return -1;
	}

	public static void HideFakeLoading()
	{
		Debug.Log ("Platform HideFaceLoading >_<"+currentActivity);
		if (currentActivity != null)
		{
			currentActivity.Call ("internalHideFakeLoading");
		}
	}

    /// <summary>
    /// Returns 0 without an activity. GetBonusCount and SetBonusCount treat any value of 0 or less
    /// as no server time.
    /// </summary>
    public static long GetServerTime()
    {
        Debug.Log("Platform GetServerTime >_<");
        if (currentActivity != null)
        {
            long timeStamp = currentActivity.Call<long>("internalGetServerTime");
            return timeStamp;
        }
        return 0;
    }

    public static void SetServerTime()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("internalSetServerTime");
        }
    }

	public static void ShowMoreGames()
	{
		Debug.Log ("Platform ShowMoreGames >_<");
		if(currentActivity != null)
		{
			currentActivity.Call("internalMoreGames");
		}
	}

    public static void Rating()
    {
		Debug.Log ("Platform Rating >_<");
		// Makes sure a Platform instance exists, creating one if needed, before the Java call.
		// Test only writes a log line.
		MakeSureInstance();
		if (currentActivity != null)
		{
			currentActivity.Call("internalRating");
		}
	}
	
	private static void MakeSureInstance()
	{
		if(_instance != null)
		{
			return;
		}
		Platform.Instance.Test();
	}

    public static bool CheckNetworkAccess()
    {
        Debug.Log("platform CheckNetworkAccess");
        if (currentActivity != null)
        {
            return currentActivity.Call<bool>("CheckNetworkAccess");
        }
        return false;
    }

    public static void FlurryLogEvent(string eventName)
    {
        if (currentActivity != null)
        {
            currentActivity.Call("flurryLogEvent", eventName);
        }
    }

    public static void FlurryLogEventMap(string title, string name, string value)
    {
        if (currentActivity != null)
        {
            currentActivity.Call("flurryLogEventMap", title, name, value);
        }
    }

    /// <summary>
    /// -1, the default InitDailyBonus reads, means no bonus has been claimed yet.
    /// </summary>
    private static int bonusCount = 0;//当前领取的天数,从0开始
	/// <summary>
	/// Server time of the last claim, stored in PlayerPrefs as a decimal string.
	/// </summary>
	private static string bonusTime = "0";

	private static void InitDailyBonus()
	{
		bonusCount = PlayerPrefs.GetInt ("BonusCount", -1);
		bonusTime = PlayerPrefs.GetString ("BonusTime", "0");
	}

	public static int GetBonusAlreadyGot()
	{
		return bonusCount;
	}

	/// <summary>
	/// Returns -1 without server time, 0 before the first claim, bonusCount + 1 once the day number
	/// has passed the last claim's, and -1 otherwise. It compares whole-day numbers, not elapsed
	/// time: a claim at 86399 and now at 86401 give 1 - 0 = 1 day.
	/// </summary>
	public static int GetBonusCount()
	{
		long now = GetServerTime();
		if(now <= 0)
		{
			return -1;
		}
		
		long lastTime = 0;
		// A stored time that can't be parsed counts as now, giving 0 days.
		if(!long.TryParse (bonusTime, out lastTime))
		{
			lastTime = now;
		}

		long days = now / XDAY - lastTime / XDAY;
		Debug.Log("days: " + lastTime + "  " + now + "  " + days + "   " + bonusCount);
		if(bonusCount == -1)
		{
			return 0;
		}
		return days >= 1 ? bonusCount + 1 : -1;
	}

	/// <summary>
	/// Records a claim. The first claim sets the count to 0, a claim on a later day number adds
	/// one, and a claim on the same day changes nothing. Without server time nothing happens.
	/// </summary>
	public static void SetBonusCount()
	{
		long now = GetServerTime();
		if(now <= 0)
		{
			return;
		}
		
		long lastTime = 0;
		if(!long.TryParse (bonusTime, out lastTime))
		{
			lastTime = now;
		}
		
		long days = now / XDAY - lastTime / XDAY;
		Debug.Log("days: " + lastTime + "  " + now + "  " + days);
		if(bonusCount == -1)
		{
			bonusCount = 0;
			bonusTime = now.ToString ();
			PlayerPrefs.SetInt ("BonusCount", bonusCount);
			PlayerPrefs.SetString ("BonusTime", bonusTime);
		}
        else if (days > 0)
        {
            bonusCount ++;
            bonusTime = now.ToString();
            PlayerPrefs.SetInt("BonusCount",bonusCount);
            PlayerPrefs.SetString("BonusTime", bonusTime);
        }
	}

	public static string GetPhoneModel()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<string>("getModel");
		}
		return string.Empty;
	}

	public static void ShareImage(string imagePath, string text, int extraData)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("shareImage", imagePath, text, extraData);
		}
	}

	public static void ToastLong(string toastString)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("showToastLong", toastString);
		}
	}
	
	public static void ToastShort(string toastString)
	{
		if(currentActivity != null)
		{
			currentActivity.Call("showToastShort", toastString);
		}
	}

	/// <summary>
	/// A coroutine, so it must be run with StartCoroutine. onStart runs at once, and the capture
	/// waits for the end of the frame so ReadPixels reads the finished screen.
	/// </summary>
	public IEnumerator TakeScreenshot(Action onStart, Action<string> onFinish)
    {
        if (onStart != null)
        {
            onStart();
        }

        yield return new WaitForEndOfFrame();

        ToastLong("Wait a moment, we are taking a photo..");

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
        tex.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
        tex.Apply();
        // The texture is destroyed right after PNG encoding; only the bytes are kept.
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);

        // The file name is DateTime.Now as a file time, a number that grows with time, so later
        // captures get larger names.
        string imagePath = Application.persistentDataPath + "/" + DateTime.Now.ToFileTime () + ".png";
        File.WriteAllBytes(imagePath, screenshot);

        if (onFinish != null)
        {
            onFinish(imagePath);
        }
    }

    /// <summary>
    /// Without an activity, this and GetAPILevel return fixed fallbacks of 400 and 20.
    /// </summary>
    public static long GetPhoneMemory()
    {
        Debug.Log("Platform GetPhoneMemory >_<");
        if (currentActivity != null)
        {
            return currentActivity.Call<long>("getPhoneMemory");
        }
        return 400;
    }

    public static int GetAPILevel()
    {
        Debug.Log("Platform GetAPILevel >_<");
        if (currentActivity != null)
        {
            return currentActivity.Call<int>("getAPILevel");
        }
        return 20;
    }

    /// <summary>
    /// 设置是否通知
    /// </summary>
    /// <param name="isNotificationOn"></param>
    public static void SetNotificationStatus(bool isNotificationOn)
    {
        Debug.Log("Platform SetNotification >_<"+currentActivity);
		if (currentActivity != null)
        {
			currentActivity.Call("setNotificationStatus",isNotificationOn);
		}
    }

    public static bool IsNotificationOn()
    {
        Debug.Log("Platform IsNotificationOn >_<"+currentActivity);
		if (currentActivity != null)
        {
			return currentActivity.Call<bool>("isNotificationOn");
		}
        // Reports notifications as on when there is no activity.
        return true;
    }

    /// <summary>
    /// 当thank you for playing 的时候推24和48小时后的notification
    /// </summary>
    public static void SetNotificationAlarm()
    {
        Debug.Log("Platform SetNotificationAlarm >_<"+currentActivity);
		if (currentActivity != null)
        {
			currentActivity.Call("setNotificationAlarm");

		}
    }

    public static void ShowUnityAds()
    {
        if (currentActivity != null)
        {
            currentActivity.Call("ShowRewardVideoUnityAds");
        }
    }

    public static bool IsUnityAdsReady()
    {
        if (currentActivity != null)
        {
            return currentActivity.Call<bool>("IsUnityAdsReady");
        }
        return false;
    }

    public void UnityAdsIsReadyCallBack()
    {
        Debug.Log("UnityAdsIsReadyCallBack");
    }

	/// <summary>
	/// The state string is only logged; the listeners run for every state.
	/// </summary>
	public void UnityAdsCallBack(string state)
	{
		Debug.Log("unity ads callback : " + state);
		if (onUnityAdsCallBackListener != null) {
			onUnityAdsCallBackListener.Invoke ();
		}
	}
	#endregion

    /// <summary>
    /// Schedules the notification alarm, then destroys this object and clears _instance, so a later
    /// Instance access looks up or creates a new one.
    /// </summary>
    public void OnApplicationQuit()
    {
        SetNotificationAlarm();

        Destroy(this.gameObject);
        _instance = null;
    }
}
