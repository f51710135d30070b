/*
 * Opens and closes screens. Showing activates the object, runs its screens' HelpShowFront, lets
 * the show effect run for EffectTime seconds of real time (so it also runs while the game is
 * paused) and then runs HelpShowBack. Hiding runs HelpHideFront, the hide effect, then deactivates
 * the object and runs HelpHideBack. Without the effect both happen at once. A screen that is
 * already showing, or already hidden, is left as it is.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 界面特效显示控制
/// </summary>
public static class SpecialEffectControl
{
    /// <summary>
    /// 特效时长（秒）
    /// </summary>
    public static float EffectTime = 0.2f;

    public static void SetActive(GameObject target, bool state, bool isEffect = true)
    {
        if (null == target)
        {
            return;
        }
        UISpecialEffectUser[] users = target.GetComponents<UISpecialEffectUser>();
        if (state)
        {
            if (target.activeSelf && !IsHiding(users))
            {
                return;
            }
            NGUITools.SetActive(target, true);
            foreach (UISpecialEffectUser user in users)
            {
                user.StopAllCoroutines();
                user.isHideState = false;
                user.isShowState = true;
                user.HelpShowFront();
            }
        }
        else
        {
            if (!target.activeSelf)
            {
                return;
            }
            foreach (UISpecialEffectUser user in users)
            {
                user.StopAllCoroutines();
                user.isShowState = false;
                user.isHideState = true;
                user.HelpHideFront();
            }
        }

        if (isEffect && users.Length > 0 && target.activeInHierarchy)
        {
            users[0].StartCoroutine(PlayEffect(target, users, state));
        }
        else
        {
            Finish(target, users, state);
        }
    }

    private static bool IsHiding(UISpecialEffectUser[] users)
    {
        foreach (UISpecialEffectUser user in users)
        {
            if (user.isHideState)
            {
                return true;
            }
        }
        return false;
    }

    private static IEnumerator PlayEffect(GameObject target, UISpecialEffectUser[] users, bool state)
    {
        float end = Time.unscaledTime + EffectTime;
        while (Time.unscaledTime < end)
        {
            yield return null;
        }
        Finish(target, users, state);
    }

    private static void Finish(GameObject target, UISpecialEffectUser[] users, bool state)
    {
        if (!state)
        {
            NGUITools.SetActive(target, false);
        }
        foreach (UISpecialEffectUser user in users)
        {
            if (state)
            {
                user.isShowState = false;
                user.HelpShowBack();
            }
            else
            {
                user.isHideState = false;
                user.HelpHideBack();
            }
        }
    }
}
