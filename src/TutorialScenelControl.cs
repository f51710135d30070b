/*
 * Runs the tutorial steps played in the scene itself (camera shots, set-up cars). On start it
 * plays this scene's first scene step while the operation tutorial runs. A recycled step is
 * reported to the listeners and leads on through TutorialUIControl to its next steps.
 */
using System.Collections.Generic;
using UnityEngine;
using VelteVia;

/// <summary>
/// 场景新手引导控制
/// </summary>
public class TutorialScenelControl : Singleton<TutorialScenelControl> {

    /// <summary>
    /// 本场景的场景引导
    /// </summary>
    public List<SceneTutorial> perfabTutorials = new List<SceneTutorial>();
    /// <summary>
    /// 本场景操作引导的第一步 (-1 无)
    /// </summary>
    public int operationTutorialID = -1;

    /// <summary>
    /// 完成一步引导事件
    /// </summary>
    private static IntDelegate OnCompleteTutorial;

    public static void RegisterOnCompleteTutorialListener(IntDelegate listener) {
        OnCompleteTutorial += listener;
    }
    public static void UnRegisterOnCompleteTutorialListener(IntDelegate listener) {
        OnCompleteTutorial -= listener;
    }

    void Start() {
        if (TutorialManage.GetTutorialOperationState()) {
            LoadTutorialScene(operationTutorialID);
        }
    }

    /// <summary>
    /// 创建场景引导
    /// </summary>
    public void LoadTutorialScene(int tutorialID) {
        if (tutorialID < 0) {
            return;
        }
        SceneTutorial perfab = perfabTutorials.Find(t => null != t && t.sceneTutorialID == tutorialID);
        if (null == perfab) {
            Debug.LogWarning("TutorialScenelControl: no tutorial " + tutorialID);
            return;
        }
        SceneTutorial tutorial = Instantiate(perfab) as SceneTutorial;
        tutorial.thisControl = this;
    }

    /// <summary>
    /// 回收场景引导并进入下一步
    /// </summary>
    public void Recycle(SceneTutorial tutorial) {
        if (tutorial.sceneTutorialFlurryID >= 0 && null != OnCompleteTutorial) {
            OnCompleteTutorial(tutorial.sceneTutorialFlurryID);
        }
        Destroy(tutorial.gameObject);
        if (Singleton<TutorialUIControl>.Instance) {
            Singleton<TutorialUIControl>.Instance.LoadNextTutorial(tutorial.nextUITurorialID, tutorial.nextSceneTurorialID);
        }
    }
}
