/*
 * Base of the screens that SpecialEffectControl opens and closes. A screen overrides the hooks it
 * needs: the Front hooks run before the show or hide effect, the Back hooks after it. isShowState
 * and isHideState are true while that effect runs.
 */
using UnityEngine;

public class UISpecialEffectUser : MonoBehaviour
{
    /// <summary>
    /// 正在显示
    /// </summary>
    [HideInInspector]
    public bool isShowState = false;
    /// <summary>
    /// 正在隐藏
    /// </summary>
    [HideInInspector]
    public bool isHideState = false;

    /// <summary>
    /// 显示特效之前
    /// </summary>
    public virtual void HelpShowFront()
    {
    }

    /// <summary>
    /// 显示特效之后
    /// </summary>
    public virtual void HelpShowBack()
    {
    }

    /// <summary>
    /// 隐藏特效之前
    /// </summary>
    public virtual void HelpHideFront()
    {
    }

    /// <summary>
    /// 隐藏特效之后
    /// </summary>
    public virtual void HelpHideBack()
    {
    }
}
