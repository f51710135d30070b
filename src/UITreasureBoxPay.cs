/*
 * Handles the diamond purchase button for a paid treasure box. It deducts the price and asks the
 * parent's UIControl to open the reveal panel, or reports too few diamonds.
 */
using UnityEngine;

public class UITreasureBoxPay : MonoBehaviour
{
    public UIButton btnPurchaseDiamond;

    public UILabel lab_DiamondNumber;

    private UITreasureBox m_uiTreasureBox;
    private void Awake()
    {
        m_uiTreasureBox = gameObject.GetComponentInParent<UITreasureBox>();

        UIEventListener.Get(this.btnPurchaseDiamond.gameObject).onClick += OnClickPurchaseDiamond;
    }

    private void OnClickPurchaseDiamond( GameObject button)
    {
        if (PlayerPossessData.GetMoneyNum(MoneyType.Diamond) >= TreasureBoxOpenManage.GetTreasureBoxPayPrice())
        {
            PlayerPossessData.ReduceMoneyNum(MoneyType.Diamond, TreasureBoxOpenManage.GetTreasureBoxPayPrice());
            // The grade is reset to NULL before the reveal panel opens. Its OnEnable clamps that
            // value into the four-entry colour and sprite arrays.
            TreasureBoxManage.OpenPayTreasureBox();

            UITreasureBoxOpen.treasureBoxGrade = TreasureBoxGrade.NULL;
            m_uiTreasureBox.m_uiControl.createTreasureBoxOpen();
        }
        else
        {
            m_uiTreasureBox.NotEnoughDiamond();
        }
    }
}
