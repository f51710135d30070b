/*
 * HUD button that counts down to the next daily gift, shows when a gift is ready, and opens the
 * gift panel when clicked. LateUpdate polls DailyGiftManage every frame and picks one of three
 * states. When all gifts are opened it shows "End". While waiting it shows mm:ss from a locally
 * accumulated timer. When a gift is ready it shows "Roll" with the frame animation on. GameControl
 * pause and resume events freeze the countdown, and the listeners are removed in OnDestroy.
 */
using UnityEngine;


public class UIPlayDailyGift : MonoBehaviour
{
    /// <summary>
    /// 按钮
    /// </summary>
    public UIButton btnDailyGift;
    /// <summary>
    /// 倒计时标签
    /// </summary>
    public UILabel labCountDownTime;

	public SpecialEffectFrameAnimation specialEffectFrameAnimation;
    /// <summary>
    /// This counts seconds locally since the wait began. It returns to 0 whenever a gift is ready
    /// or all gifts are opened.
    /// </summary>
    private float pastTime;
    public  UIPlay m_uiPlay;
    void Awake()
    {
        UIEventListener.Get(btnDailyGift.gameObject).onClick += OnClickDailyGift;
        GameControl.RegisterOnPauseListener(OnGamePause);
        GameControl.RegisterOnResumeListener(OnGameResume);
        
    }

    void OnDestroy()
    {
        GameControl.UnRegisterOnPauseListener(OnGamePause);
        GameControl.UnRegisterOnResumeListener(OnGameResume);
    }


    private bool running = true;
    void OnGamePause()
    {
        running = false;
        // Resume only restarts the countdown. LateUpdate switches the animation back on once a
        // gift is ready.
        specialEffectFrameAnimation.Enable = false;
    }
    void OnGameResume()
    {
        running = true;
    }

    /// <summary>
    /// This holds the last whole second of pastTime that was shown. Starting at -1 forces a write
    /// on the first countdown frame.
    /// </summary>
    private int lastPastTime = -1;
    void LateUpdate()
    {
        if (running == false) return;
        if (DailyGiftManage.IsOpenAllDailyGift() == true)
        {
            pastTime = 0f;
            if (labCountDownTime.text.Equals(strEnd) == false)
            {
                labCountDownTime.text = strEnd;
            }
            if (specialEffectFrameAnimation.Enable == true)
            {
                specialEffectFrameAnimation.Enable = false;
            }
            DailyGiftManage.EnableDailyGiftState();
            return;
        }
        if (DailyGiftManage.GetDailyGiftEnableState() == false)
        {
            pastTime += Time.deltaTime;
            float waitTime = (DailyGiftManage.GetCurrentWaitOpenGiftTime() - pastTime);
            if (waitTime >= 0f)
            {
                // The label is rewritten once per whole second of pastTime. For example, a
                // waitTime of 125.4 shows "02:05".
                if (lastPastTime != (int)pastTime)
                {
                    labCountDownTime.text = string.Format("{0:00}:{1:00}", (int)(waitTime / 60), (int)(waitTime % 60));
                    if (specialEffectFrameAnimation.Enable == true)
                    {
                        specialEffectFrameAnimation.Enable = false;
                    }
                    lastPastTime = (int)pastTime;
                }
            }
            else
            {
                // When the wait runs out, the timer resets and the gift is enabled, so later
                // frames take the ready branch.
                pastTime = 0f;
                if (specialEffectFrameAnimation.Enable == false)
                {
                    specialEffectFrameAnimation.Enable = true;
                }
                if (labCountDownTime.text.Equals(strRoll)==false)
                {
                    labCountDownTime.text = strRoll;
                }
                DailyGiftManage.EnableDailyGiftState();
            }
        }
        else
        {
            pastTime = 0f;
            if (specialEffectFrameAnimation.Enable == false)
            {
                specialEffectFrameAnimation.Enable = true;
            }
            if (labCountDownTime.text.Equals(strRoll) == false)
            {
                labCountDownTime.text = strRoll;
            }
        }
    }

    private void OnClickDailyGift(GameObject button)
    {
        // The game is paused before the gift panel is created through the HUD's UIControl.
        Singleton<GameControl>.Instance.setPause();
        m_uiPlay.m_uiControl.createDailyGift();
    }
    private string strEnd = "End";
    private string strRoll = "Roll";
}
