/*
 * Controls the button that cuts four hours off the chest timer by playing a Unity Ads video.
 * Update shows the ad cooldown from MovieAdsManage as minutes and seconds, and shows "SKIP 4H"
 * once the cooldown ends. The button is enabled only while the cooldown is over and an ad is
 * ready. The reward listener is registered only while the object is enabled; on a completed ad it
 * shortens the chest timer and records the view.
 */
using UnityEngine;

public class UITreasureBoxFreeMovieAds : MonoBehaviour
{
    public UIButton btnSkipTime;
    public UILabel lab_AdMovieHint;

    /// <summary>
    /// Mirrors btnSkipTime.isEnabled, so Update writes to the button only when the wanted state
    /// changes.
    /// </summary>
    private bool btnSkipTimeIsEnabled;
    private string strSKIP4H = "SKIP 4H";

    void Awake()
    {
        btnSkipTime = gameObject.GetComponent<UIButton>();
        lab_AdMovieHint = gameObject.GetComponentInChildren<UILabel>();
    }

    void OnEnable()
    {
        SetInitInfo();
        Platform.Instance.RegisterOnUnityAdsCallBackListener(OnUnityCallBackListener);
    }

    void OnDisable()
    {
        Platform.Instance.UnRegisterOnUnityAdsCallBackListener(OnUnityCallBackListener);
    }

    /// <summary>
    /// Reached through NGUI's click message to this object, not through a UIEventListener.
    /// </summary>
    void OnClick()
    {
        if (MovieAdsManage.IsReadyPlayNextMovie() && Platform.IsUnityAdsReady())
        {
            Platform.ShowUnityAds();
        }
    }

    private long lastRemindTimeMovie = -1;
    void Update()
    {
        long remainTime = MovieAdsManage.GetRemindTime();
        if (remainTime > 0)
        {
            if (remainTime != lastRemindTimeMovie)
            {
                int hour = (int)(remainTime / (60 * 60));
                int min = (int)((remainTime - hour * 60 * 60) / 60);
                int sec = (int)(remainTime - hour * 60 * 60 - (min * 60));
                lab_AdMovieHint.text = string.Format("{0:00} : {1:00}", min, sec);

                lastRemindTimeMovie = remainTime;
            }

            if (btnSkipTimeIsEnabled)
            {
                btnSkipTime.isEnabled = btnSkipTimeIsEnabled = false;
            }
        }
        else
        {
            if (!lab_AdMovieHint.text.Equals(strSKIP4H))
            {
                lab_AdMovieHint.text = strSKIP4H;
            }
            if (Platform.IsUnityAdsReady())
            {
                if (!btnSkipTimeIsEnabled)
                {
                    btnSkipTime.isEnabled = btnSkipTimeIsEnabled = true;
                }
            }
            else
            {
                if (btnSkipTimeIsEnabled)
                {
                    btnSkipTime.isEnabled = btnSkipTimeIsEnabled = false;
                }
            }
        }
    }

    void SetInitInfo()
    {
        btnSkipTime.GetComponent<UISprite>().spriteName = Platform.IsUnityAdsReady() ? "Button_orange" : "Button_Gray";
        btnSkipTime.normalSprite = Platform.IsUnityAdsReady() ? "Button_orange" : "Button_Gray";
        btnSkipTime.disabledColor = Platform.IsUnityAdsReady() ? Color.gray : Color.white;
        // Synced from the button, so the cached flag starts out matching it.
        btnSkipTimeIsEnabled = btnSkipTime.isEnabled;
    }

    void OnUnityCallBackListener()
    {
        // 4 * 3600 seconds is the four hours named in the "SKIP 4H" label.
        TreasureBoxManage.ReduceTreasureBoxTime(4 * 3600);
        MovieAdsManage.OnSuccessPlayeMovieAds();
    }
}
