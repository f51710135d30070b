/*
 * Base of the achievement detectors. Each detector sits under an AchievementCheckControl, which
 * sets thisControl, calls InitCheck after every scene load but the loading scene's and takes the
 * detector back (recycle) once its event has been recorded.
 */
using UnityEngine;

/// <summary>
/// 成就检测基类
/// </summary>
public class AchievementCheck : MonoBehaviour
{
	/// <summary>
	/// 管理此检测的控制
	/// </summary>
	public AchievementCheckControl thisControl;

	#region Unity中腳本建立後第一次初始化調用
	private void Awake()
	{
		InitAwake();
	}

	/// <summary>
	/// 腳本建立後第一次初始化
	/// </summary>
	protected virtual void InitAwake()
	{
	}
	#endregion

	#region 初始化, 每次加載場景時調用
	/// <summary>
	/// 每次加載場景時調用
	/// </summary>
	public virtual void InitCheck()
	{
	}
	#endregion
}
