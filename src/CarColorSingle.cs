/*
 * Shows one paint-colour swatch. SetColor picks the plain-car sprite for the default colour, or a
 * white sprite tinted with the paint colour. It also shows the lock overlay for a locked colour
 * and clears the selection mark, and SetSelect then marks or unmarks the swatch.
 */
using UnityEngine;

/// <summary>
/// 汽车颜色显示
/// </summary>
public class CarColorSingle : MonoBehaviour {

    /// <summary>
    /// 未解锁状态
    /// </summary>
    public GameObject obj_Unlock;

    /// <summary>
    /// 选中状态
    /// </summary>
    public GameObject obj_Select;

    /// <summary>
    /// 标签
    /// </summary>
    public GameObject obj_Sign;

    /// <summary>
    /// 按钮
    /// </summary>
    public UIButton thisButton;
    /// <summary>
    /// 颜色ID
    /// </summary>
    public int paintColorID = 1;

    /// <summary>
    /// 原色的小车
    /// </summary>
    string spriteNameDefault = "Color_default";

    /// <summary>
    /// 白色的小车
    /// </summary>
    string spriteNameColor = "Color_white";

    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="isDefault">是否为原始色</param>
    /// <param name="printColor">染色色</param>
    /// <param name="paintColorUnlockState">染色色解锁状态</param>
    public void SetColor(bool isDefault, Color printColor, bool paintColorUnlockState)
    {
        if (null == thisButton)
        {
            // Falls back to the first UIButton on this object or its children when none is
            // assigned.
            thisButton = gameObject.GetComponentInChildren<UIButton>();
        }

        if (isDefault)
        {
            thisButton.normalSprite = spriteNameDefault;
            if (obj_Sign)
            {
                NGUITools.SetActive(obj_Sign, true);
            }
        }
        else
        {
            thisButton.normalSprite = spriteNameColor;
            if (obj_Sign)
            {
                NGUITools.SetActive(obj_Sign, false);
            }
            // All four button colour states get the paint colour, so hovering or pressing does not
            // change the swatch's tint.
            thisButton.defaultColor = printColor;
            thisButton.hover = thisButton.defaultColor;
            thisButton.pressed = thisButton.defaultColor;
            thisButton.disabledColor = thisButton.defaultColor;

        }

        if (null != obj_Unlock)
        {
            // The lock overlay is shown exactly when the colour is not unlocked.
            NGUITools.SetActive(obj_Unlock, !paintColorUnlockState);
        }
        if (null != obj_Select)
        {
            // Every SetColor clears the selection mark, so a caller that wants this swatch
            // selected calls SetSelect afterwards.
            NGUITools.SetActive(obj_Select, false);
        }
    }

    /// <summary>
    /// 被选中时回调方法
    /// </summary>
    /// <param name="isSelect">确定是否选中</param>
    public void SetSelect(bool isSelect = true)
    {
        if (null != obj_Select)
        {
            NGUITools.SetActive(obj_Select, isSelect);
        }
    }
}
