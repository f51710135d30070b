/*
 * Keeps the tutorial's progress in local preferences: whether the driving (operation) tutorial
 * is still running, and whether the car-purchase tutorial has been done. A finished part stays
 * finished across restarts.
 */
using UnityEngine;

/// <summary>
/// 新手引导进度
/// </summary>
public static class TutorialManage
{
    /// <summary>
    /// 1 while the operation tutorial runs, 0 once it is finished
    /// </summary>
    private static int tutorialOperationState = 1;
    /// <summary>
    /// 1 once the purchase tutorial is done
    /// </summary>
    private static int tutorialPurchaseState = 0;

    public static void Init()
    {
        tutorialOperationState = PlayerPrefs.GetInt("TUTORIALOPERATIONSTATE", 1);
        tutorialPurchaseState = PlayerPrefs.GetInt("TUTORIALPURCHASESTATE", 0);
    }

    /// <summary>
    /// 操作引导是否进行中
    /// </summary>
    public static bool GetTutorialOperationState()
    {
        return tutorialOperationState == 1;
    }

    /// <summary>
    /// 记录操作引导完成
    /// </summary>
    public static void RecordTutorialOperationState()
    {
        PlayerPrefs.SetInt("TUTORIALOPERATIONSTATE", tutorialOperationState = 0);
    }

    /// <summary>
    /// 购车引导是否完成
    /// </summary>
    public static bool GetTutorialPurchaseState()
    {
        return tutorialPurchaseState == 1;
    }

    /// <summary>
    /// 记录购车引导完成
    /// </summary>
    public static void RecordTutorialPurchaseState()
    {
        PlayerPrefs.SetInt("TUTORIALPURCHASESTATE", tutorialPurchaseState = 1);
    }
}
