/*
 * Shows the sign object when enabled, but only if AchievementManage reports a newly completed
 * achievement.
 */
using UnityEngine;
using Miscs;

public class UICarShowAchievement : MonoBehaviour
{
    public GameObject sign;

    void OnEnable()
    {
        NGUITools.SetActive(sign.gameObject, AchievementManage.CheckNewAchievementCompleteState());
    }
}
