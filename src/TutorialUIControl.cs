/*
 * Runs the tutorial steps of the interface in one scene. On start it shows this scene's first step
 * of the operation tutorial while that runs, else the first step of the car-purchase tutorial until
 * that is done. A recycled step is reported to the listeners (by its Flurry number) and leads to
 * its next UI and scene steps; the operation tutorial is recorded finished when a step leads
 * nowhere.
 */
using System.Collections.Generic;
using UnityEngine;
using VelteVia;

/// <summary>
/// 界面新手引导控制
/// </summary>
public class TutorialUIControl : Singleton<TutorialUIControl> {

	/// <summary>
	/// 提示手指
	/// </summary>
	public GameObject prefab_Hint;
	/// <summary>
	/// 本场景的引导步骤
	/// </summary>
	public List<UITutorial> perfabTutorials = new List<UITutorial>();
	/// <summary>
	/// 本场景操作引导的第一步 (-1 无)
	/// </summary>
	public int operationTutorialID = -1;
	/// <summary>
	/// 本场景购车引导的第一步 (-1 无)
	/// </summary>
	public int purchaseTutorialID = -1;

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
			LoadTutorialUI(operationTutorialID);
		} else if (!TutorialManage.GetTutorialPurchaseState()) {
			LoadTutorialUI(purchaseTutorialID);
		}
	}

	/// <summary>
	/// 创建引导步骤
	/// </summary>
	public void LoadTutorialUI(int tutorialID) {
		if (tutorialID < 0) {
			return;
		}
		UITutorial perfab = perfabTutorials.Find(t => null != t && t.uiTutorialID == tutorialID);
		if (null == perfab) {
			Debug.LogWarning("TutorialUIControl: no tutorial " + tutorialID);
			return;
		}
		UITutorial tutorial = Instantiate(perfab) as UITutorial;
		tutorial.transform.SetParent(transform);
		tutorial.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 回收引导步骤并进入下一步
	/// </summary>
	public void Recycle(UITutorial tutorial) {
		if (tutorial.uiTutorialFlurryID >= 0 && null != OnCompleteTutorial) {
			OnCompleteTutorial(tutorial.uiTutorialFlurryID);
		}
		Destroy(tutorial.gameObject);
		LoadNextTutorial(tutorial.nextUITurorialID, tutorial.nextSceneTurorialID);
	}

	/// <summary>
	/// 进入下一步; 无下一步时操作引导完成
	/// </summary>
	public void LoadNextTutorial(int nextUITutorialID, int nextSceneTutorialID) {
		LoadTutorialUI(nextUITutorialID);
		if (nextSceneTutorialID >= 0 && Singleton<TutorialScenelControl>.Instance) {
			Singleton<TutorialScenelControl>.Instance.LoadTutorialScene(nextSceneTutorialID);
		}
		if (nextUITutorialID < 0 && nextSceneTutorialID < 0 && TutorialManage.GetTutorialOperationState()) {
			TutorialManage.RecordTutorialOperationState();
		}
	}
}
