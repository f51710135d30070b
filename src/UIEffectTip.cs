/*
 * Shows a short text tip over the UI. Play picks one of three fixed messages, resets the timer
 * and, unless the tip is already up, shows the object and starts EffectShow. EffectShow counts
 * time up to showTime and then hides the object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI提示类
/// </summary>
public class UIEffectTip : UISpecialEffectUser
{
    public enum TipType
    {
        Version = 1,  ///< 版本提示
        TreasureBox = 2,  ///< 宝箱提示
        Tutorial = 3,  ///< 新手提示
    }

    public static string tipVersion = "Coming Next Version...";
    public static string tipTreasureBox = "You have 5 bonus boxes already...";

    public static string tipTutorial = "Please complete the novice guidance first...";

    /// <summary>
    /// 信息Label
    /// </summary>
    public UILabel lab_Info;
    private bool isRunning = false;
    private float time = 0.0f;
    public float showTime = 3.0f;

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="tipType">Tip type.</param>
    public void Play(TipType tipType)
    {
        switch (tipType)
        {
            case TipType.Version:
                lab_Info.text = tipVersion;
                break;
            case TipType.TreasureBox:
                lab_Info.text = tipTreasureBox;
                break;
            case TipType.Tutorial:
                lab_Info.text = tipTutorial;
                break;
        }
        // Resetting time while the tip is up restarts the countdown. A second Play therefore keeps
        // one tip visible, with the new text, for a further showTime seconds without starting a
        // second coroutine.
        time = 0.0f;
        if (false == isRunning)
        {
            SpecialEffectControl.SetActive(gameObject, true, false);
            StartCoroutine("EffectShow");
        }
    }
    
    void Start()
    {
        
    }


    IEnumerator EffectShow()
    {
        isRunning = true;
        // With the default showTime of 3, the tip stays up about three seconds of frame time after
        // the last Play.
        while (time <= showTime)   // 特效时间
        {
            time += Time.deltaTime;
            yield return new WaitForSeconds(0.0f);
        }
        isRunning = false;
        SpecialEffectControl.SetActive(gameObject, false, false);
    }
}
