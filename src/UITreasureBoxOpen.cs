/*
 * Shows the rewards of an opened treasure box one by one, then lets the player continue. OnEnable
 * themes the panel from the static grade and, after 0.2 s, spawns one gift object per entry from
 * TreasureBoxOpenManage. Pop releases the gifts at 0.4 s intervals, or all at once after a screen
 * tap. Each gift lands in the grid through FinishPop. When the last one lands, the panel starts
 * car-point diamond conversions, then either shows Continue or calls static OnFinishPop listeners
 * 1.5 s later. OnDisable destroys the gifts so the next opening starts with an empty grid.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UITreasureBoxOpen : MonoBehaviour
{
    /// <summary>
    /// Set by callers before enabling the panel. OnEnable clamps its integer value into 0..3 to
    /// pick a floor colour and box sprite.
    /// </summary>
    public static TreasureBoxGrade treasureBoxGrade = TreasureBoxGrade.NULL;

    public static Color[] textureTreasureBoxFloor =
    { new Color(255,255,0,255)/255,new Color(0,255,12,255)/255,new Color(2,86,252,255)/255,new Color(176,19,19,255)/255 };

    public UIButton btnContinue;
    public UIButton btnScreen;
    public SpecialEffectFloat treasureEffectFloat;

    public UIGrid m_uiGrid;
    public UIScrollView myScrollView;
    public UIScrollBar myScrollBar;
    private UIPanel myScrollViewPanel;

    public TreasureBoxGiftSingle PrefabsTreasureBoxGift;
    private TreasureBoxGiftSingle[] list_treasureBoxGifts;

    public static string[] strTextureSpriteNames = { "Box_gold", "Box_green", "Box_silver", "Box_purple" };
    public UISprite textureTreasure;
    public UITexture textureTreasureFloor;

    public static string[] MoneySpriteNames = { "Shop_dollar4", "Shop_diamond4" };
    public static string[] TechnologyPointSpriteNames = { "Upgrade_Engine", "Upgrade_Wheel", "Upgrade_Brake" };
    public static string[] CarPointSpriteNames = { "CarPoint01","CarPoint02","CarPoint03","CarPoint04","CarPoint05","CarPoint06","CarPoint07","CarPoint08" };

    private UIControl m_uiControl;
    private void Awake()
    {
        m_uiControl = gameObject.GetComponentInParent<UIControl>();

        myScrollViewPanel = myScrollView.transform.GetComponent<UIPanel>();

        UIEventListener.Get(this.btnContinue.gameObject).onClick += OnClickContinue;
        UIEventListener.Get(this.btnScreen.gameObject).onClick += OnClickScreen;
    }

    private void OnEnable()
    {
        NGUITools.SetActive(this.btnContinue.gameObject, false);

        isStop = false;
        myScrollBar.value = 0;
        myScrollView.ResetPosition();
        treasureEffectFloat.enabled = true;

        // Clamping keeps any grade value, including NULL, inside the four-entry arrays. For
        // example, a value of 5 picks index 3.
        int treasureBoxGradeNum = Mathf.Clamp((int)treasureBoxGrade, 0, 3);
        textureTreasureFloor.color = textureTreasureBoxFloor[treasureBoxGradeNum];

        textureTreasure.spriteName = strTextureSpriteNames[treasureBoxGradeNum];

        // The gifts are created 0.2 s later rather than here.
        Invoke("setTreasureBoxGift", 0.2f);

        // Paired with the unregister in OnDisable so each enable adds exactly one listener.
        m_uiControl.RegisterOnEscListener(OnClickEsc);
    }

    void OnDisable()
    {
        int len = list_treasureBoxGifts.Length;
        for (int i = 0; i < len; i++)
        {
            // The grid is emptied as well as the objects destroyed. FinishPop's child count then
            // starts from zero on the next opening.
            m_uiGrid.RemoveChild(list_treasureBoxGifts[i].transform);

            Destroy(list_treasureBoxGifts[i].gameObject);
        }

        m_uiControl.UnRegisterOnEscListener(OnClickEsc);
    }

    private void OnClickEsc()
    {
    }


    /// <summary>
    /// Hides this panel through SpecialEffectControl rather than plain SetActive.
    /// </summary>
    private void OnClickContinue(GameObject button)
    {
        SpecialEffectControl.SetActive(this.gameObject, false, false);
    }


    private void OnClickScreen(GameObject button)
    {
        StopPop();
    }

    private void setTreasureBoxGift()
    {
        List<TreasureBoxGiftStruct> list = TreasureBoxOpenManage.GetListTreasureBoxGifts();
        int len = list.Count;

        list_treasureBoxGifts = new TreasureBoxGiftSingle[len];
        for (int i = 0; i < len; i++)
        {
            // Gifts are parented to the panel, not the grid. They enter the grid only when
            // FinishPop runs for them.
            list_treasureBoxGifts[i] = Instantiate(PrefabsTreasureBoxGift) as TreasureBoxGiftSingle;
            list_treasureBoxGifts[i].transform.SetParent(this.transform);

            list_treasureBoxGifts[i].transform.position = Vector3.zero;
            list_treasureBoxGifts[i].transform.localScale = Vector3.one;
            // Gift i is built from list entry i. DetectExchangeDiamond relies on that same index
            // order.
            list_treasureBoxGifts[i].SetInfo(list[i]);

            list_treasureBoxGifts[i].GetComponent<UIDragScrollView>().scrollView = myScrollView;
        }

        StartPop();
    }

    private void StartPop()
    {
        StartCoroutine(this.Pop());
    }

    private void StopPop()
    {
        // Setting isStop makes Pop release every remaining gift on its next frame instead of
        // waiting for the interval.
        isStop = true;

        int len = list_treasureBoxGifts.Length;
        for (int i = 0; i < len; i++)
        {
            list_treasureBoxGifts[i].GetComponent<SpecialEffectPop>().stopPop();
        }
    }

    private void FinishPop(GameObject gameObject)
    {
        // The gift is toggled off and on around AddChild. Only the grid's child count tells this
        // method how many gifts have arrived.
        gameObject.SetActive(false);
        m_uiGrid.AddChild(gameObject.transform);
        gameObject.SetActive(true);

        // From the third arrival on, the scroll view springs left by one cell width so the newest
        // gift stays in view.
        if (m_uiGrid.transform.childCount > 2)
        {
            Vector3 addposition = Vector3.zero;
            addposition.x = -m_uiGrid.cellWidth;
            addposition.y = 0;
            Vector3 position = this.myScrollView.transform.localPosition + addposition;

            SpringPanel.Begin(myScrollViewPanel.gameObject, position, 13f);
        }

        // All gifts are in the grid. The view springs back to x = 0 slowly (strength 1) before the
        // end-of-sequence steps run.
        if (m_uiGrid.transform.childCount == list_treasureBoxGifts.Length)
        {
            Vector3 position = this.myScrollView.transform.localPosition;
            position.x = 0;

            SpringPanel.Begin(myScrollViewPanel.gameObject, position, 1f);

            myScrollView.UpdateScrollbars();

            treasureEffectFloat.enabled = false;

            DetectExchangeDiamond();

            // If listeners exist, Continue appears together with their call after 1.5 s. Otherwise
            // it appears now.
            if (OnFinishPop != null)
            {
                Invoke("StartOnFinishPop", 1.5f);
            }
            else
            {
                NGUITools.SetActive(this.btnContinue.gameObject, true);
            }
        }
    }

    /// <summary>
    /// Read by Pop each frame. It is reset in OnEnable and set by StopPop.
    /// </summary>
    bool isStop;
    private IEnumerator Pop()
    {
        int count = 0;
        float time = 0;
        float intervalTime = 0.4f;

        while (count < list_treasureBoxGifts.Length)
        {
            time += Time.deltaTime;
            // The time accumulates over frames, so a gift is released about every 0.4 s. isStop
            // skips the wait.
            if (time > intervalTime || isStop)
            {
                // Advances to the next gift. A gift whose effect has not stopped starts its pop
                // with FinishPop as the callback, and the loop breaks until the next interval. A
                // stopped gift is sent to FinishPop at once and the loop moves on, so after a tap
                // all remaining stopped gifts land in one frame.
                while (count < list_treasureBoxGifts.Length)
                {
                    count += 1;

                    if (!list_treasureBoxGifts[count - 1].GetComponent<SpecialEffectPop>().IsStop())
                    {
                        list_treasureBoxGifts[count - 1].GetComponent<SpecialEffectPop>().startPop(FinishPop);
                        break;
                    }
                    this.FinishPop(list_treasureBoxGifts[count - 1].gameObject);
                }

                time = 0;
            }
            // Waiting zero seconds resumes the loop on a later frame.
            yield return new WaitForSeconds(0);

        }
    }

    private void DetectExchangeDiamond()
    {
        // Car types are numbered from 1. Each CarPoint gift of type i is checked, and when
        // CarPointExchangeDiamond(i) returns true, the gift with the same index j plays the
        // rolling-over effect with that type's price.
        for (int i = 1; i <= PlayerPossessData.CarTypeCount; i++)
        {
            List<TreasureBoxGiftStruct> list = TreasureBoxOpenManage.GetListTreasureBoxGifts();
            int len = list.Count;
            for (int j = 0; j < len; j++)
            {
                if (list[j].giftType == GiftType.CarPoint && list[j].carType == i)
                {
                    if (PlayerPossessData.CarPointExchangeDiamond(i))
                    {
                        SpecialEffectRollingOver_CarPoint sp = list_treasureBoxGifts[j].GetComponent<SpecialEffectRollingOver_CarPoint>();
                        if (null != sp)
                        {
                            sp.number = PlayerPossessData.GetCarPointExchangePrice(i);
                            sp.StartRollingOver();
                        }
                    }
                }
            }
        }
    }

    private void StartOnFinishPop()
    {
		NGUITools.SetActive(this.btnContinue.gameObject, true);

        if (OnFinishPop != null)
        {
            OnFinishPop();
        }
    }


    /// <summary>
    /// Static, so listeners outlive any one panel instance. They must be removed through
    /// UnRegisterOnFinishPopListener.
    /// </summary>
    public static Action OnFinishPop;
    public static void RegisterOnFinishPopListener(Action listener)
    {
        OnFinishPop += listener;
    }

    public static void UnRegisterOnFinishPopListener(Action listener)
    {
        OnFinishPop -= listener;
    }

}
