/*
 * Runs the free-chest panel, where a chest moves from a slot into the single current position,
 * counts down, and can be opened once ready. SetInitInfo switches between the empty view, the
 * counting view with diamond and ad speed-ups, and the ready view, and it is called after every
 * change. LateUpdate rewrites the timer and price labels whenever the remaining seconds change,
 * and it falls back to SetInitInfo once the chest is ready. Opening passes the grade to
 * UITreasureBoxOpen through a static field and asks the shared UIControl to create that screen.
 */
using UnityEngine;

public class UITreasureBoxFree : MonoBehaviour
{
    public GameObject treasureNoNull;
    public GameObject treasureNull;
    public UIButton btnOpen;
    public UIButton btnUseDiamond;
    public UITreasureBoxFreeMovieAds m_uiTreasureBoxFreeMovieAds;

    public UILabel lab_OpenBoxTime;
    public UILabel lab_TapToOpen;
    public UILabel lab_DiamondConsume;
    public SpecialEffectFloat treasureEffectFloat;

    public UITexture textureTreasureFloor;
    public UIButton firstBtnTreasureBox;

    /// <summary>
    /// Diamond cost per started hour of remaining time.
    /// </summary>
    public static int timePriceOfHour = 12;

    public static Color[] textureTreasureBoxFloor = new Color[]
    {
        new  Color(1.0f/255f*0f,    1.0f/255f*255f,     1.0f/255f*12f,      1.0f/255f*255f),
        new  Color(1.0f/255f*2f,    1.0f/255f*86f,      1.0f/255f*252f,     1.0f/255f*255f),
        new  Color(1.0f/255f*176f,  1.0f/255f*19f,      1.0f/255f*19f,      1.0f/255f*255f),
        new  Color(1.0f/255f*255f,  1.0f/255f*255f,     1.0f/255f*0f,       1.0f/255f*255f),
    };
    public static string[] strTextureSpriteNames = { "Box_green", "Box_silver", "Box_purple" };

    UITreasureBox m_uiTreasureBox;
    /// <summary>
    /// -1 never matches a real remaining time, so the first countdown frame always writes the
    /// labels.
    /// </summary>
    private long lastRemindTime = -1;

    void Awake()
    {
        m_uiTreasureBox = gameObject.GetComponentInParent<UITreasureBox>();

        UIEventListener.Get(btnOpen.gameObject).onClick += OnClickOpen;
        UIEventListener.Get(btnUseDiamond.gameObject).onClick += OnClickUseDiamond;
    }

    void OnClickOpen(GameObject button)
    {
        if (TreasureBoxManage.IsCurrentTreasureBoxState)
        {
            // The grade is read before OpenCurrentTreasureBox runs, so the open screen receives
            // this chest's grade.
            UITreasureBoxOpen.treasureBoxGrade = TreasureBoxManage.currentTreasureBox.grade;
            TreasureBoxManage.OpenCurrentTreasureBox();
            SetInitInfo();

            m_uiTreasureBox.m_uiControl.createTreasureBoxOpen();
        }
    }

    void OnClickUseDiamond(GameObject button)
    {
        // Tutorial mode reads a separate timer; LateUpdate picks the same source for the price it
        // displays.
        long remainTime = TutorialManage.GetTutorialOperationState() ? TreasureBoxManage.GetTutorialTreasureBoxRemainTime() : TreasureBoxManage.GetTreasureBoxRemainTime();
        int hour = (int)((remainTime - 1) / (60 * 60));

        // Started hours, as the price label counts them: 5400 s left gives hour 1, a price of 24
        // diamonds and a cut of 7200 s; 3600 s gives hour 0, 12 diamonds and a cut of 3600 s.
        int price = (hour + 1) * timePriceOfHour;
        if (PlayerPossessData.GetMoneyNum(MoneyType.Diamond) >= price)
        {
            TreasureBoxManage.ReduceTreasureBoxTime((hour + 1) * 60 * 60);
            PlayerPossessData.ReduceMoneyNum(MoneyType.Diamond, price);
        }
        else
        {
            m_uiTreasureBox.NotEnoughDiamond();
        }
    }

    void LateUpdate()
    {
        // With no current chest this update does nothing.
        if (TreasureBoxGrade.NULL != TreasureBoxManage.currentTreasureBox.grade)
        {
            if (!TreasureBoxManage.IsCurrentTreasureBoxState)
            {
                long remainTime = TutorialManage.GetTutorialOperationState() ? TreasureBoxManage.GetTutorialTreasureBoxRemainTime() : TreasureBoxManage.GetTreasureBoxRemainTime();
                if (remainTime > 0 && lastRemindTime != remainTime)
                {
                    int hour = (int)(remainTime / (60 * 60));
                    // For example, 3725 s splits into 1 h, 2 min and 5 s, shown as "01 : 02 : 05".
                    int min = (int)((remainTime - hour * 60 * 60) / 60);
                    int sec = (int)(remainTime - hour * 60 * 60 - min * 60);

                    lab_OpenBoxTime.text = string.Format("{0:00} : {1:00} : {2:00}", hour, min, sec);

                    // Counts started hours for the label: 5400 s gives priceHour 1 and "X 24", and
                    // 3600 s gives priceHour 0 and "X 12".
                    int priceHour = (int)((remainTime - 1) / (60 * 60));
                    lab_DiamondConsume.text = "X " + ((priceHour + 1) * timePriceOfHour);
                    lastRemindTime = remainTime;
                }
            }
            else
            {
                // The reset makes the next chest's first remaining time get written even if it
                // equals the last value shown.
                lastRemindTime = -1;
                lab_OpenBoxTime.text = "Ready";

                SetInitInfo();
            }
        }
    }

    public void SetInitInfo()
    {
        if (TreasureBoxGrade.NULL == TreasureBoxManage.currentTreasureBox.grade)
        {
            NGUITools.SetActive(treasureNoNull, false);
            NGUITools.SetActive(treasureNull, true);
        }
        else
        {
            NGUITools.SetActive(treasureNoNull, true);
            NGUITools.SetActive(treasureNull, false);

            // Grade minus one, clamped to 0–2, picks both the floor colour and the button sprite:
            // a grade whose int is 2 gets index 1, "Box_silver".
            int gradeIndex = Mathf.Clamp((int)TreasureBoxManage.currentTreasureBox.grade - 1, 0, 2);
            textureTreasureFloor.color = textureTreasureBoxFloor[gradeIndex];
            btnOpen.normalSprite = strTextureSpriteNames[gradeIndex];

            // A ready chest hides the speed-up controls and floats; a chest still counting shows
            // them and stops floating.
            if (TreasureBoxManage.IsCurrentTreasureBoxState)
            {
                NGUITools.SetActive(btnUseDiamond.gameObject, false);
                NGUITools.SetActive(m_uiTreasureBoxFreeMovieAds.gameObject, false);
                NGUITools.SetActive(lab_TapToOpen.gameObject, true);
                treasureEffectFloat.enabled = true;
            }
            else
            {
                NGUITools.SetActive(btnUseDiamond.gameObject, true);
                NGUITools.SetActive(m_uiTreasureBoxFreeMovieAds.gameObject, true);
                NGUITools.SetActive(lab_TapToOpen.gameObject, false);
                treasureEffectFloat.enabled = false;
            }
        }
    }

    public void OnClickTreasureBox(int currentIndex)
    {
        if (currentIndex < 0 || currentIndex >= ( TreasureBoxManage.m_treasureBoxs.Length))
        {
            return;
        }

        // A slot chest is taken only when the current position is empty, so a running chest is
        // never replaced.
        if (TreasureBoxGrade.NULL == TreasureBoxManage.currentTreasureBox.grade && TreasureBoxGrade.NULL != TreasureBoxManage.m_treasureBoxs[currentIndex].grade)
        {
            TreasureBoxManage.SetCurrentTreasureBox(TreasureBoxManage.m_treasureBoxs[currentIndex].grade);
            TreasureBoxManage.ReduceMyTreasureBox(currentIndex);
            SetInitInfo();
        }
    }
}
