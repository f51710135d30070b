/*
 * Base of the tutorial steps shown on the interface. A step is made by TutorialUIControl from its
 * prefab and ends with thisControl.Recycle(step), which goes on to the step's next UI and scene
 * steps. The Init hooks let a step act when it is made, shown and hidden.
 */
using UnityEngine;

/// <summary>
/// 界面新手引导步骤
/// </summary>
public class UITutorial : MonoBehaviour {

	[HideInInspector]
	public TutorialUIControl thisControl;

	[Header("TutorialID")]
	public int uiTutorialID = 1;

	/// <summary>
	/// 下一个界面引导 (-1 无)
	/// </summary>
	public int nextUITurorialID = -1;
	/// <summary>
	/// 下一个场景引导 (-1 无)
	/// </summary>
	public int nextSceneTurorialID = -1;
	/// <summary>
	/// 完成时记录的Flurry编号 (-1 不记录)
	/// </summary>
	public int uiTutorialFlurryID = -1;

	private void Awake() {
		thisControl = Singleton<TutorialUIControl>.Instance;
		InitAwake();
	}

	private void OnEnable() {
		InitOnEnable();
	}

	private void OnDisable() {
		InitOnDisable();
	}

	/// <summary>
	/// 创建时
	/// </summary>
	public virtual void InitAwake() {
	}

	/// <summary>
	/// 显示时
	/// </summary>
	public virtual void InitOnEnable() {
	}

	/// <summary>
	/// 隐藏时
	/// </summary>
	public virtual void InitOnDisable() {
	}
}
