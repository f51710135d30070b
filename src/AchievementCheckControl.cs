/*
 * Keeps the achievement detectors found under it across scenes, gives each one its control, calls
 * their InitCheck after every scene load but the loading scene's and removes a detector that is
 * done (recycle).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 成就检测控制
/// </summary>
public class AchievementCheckControl : MonoBehaviour
{
	private List<AchievementCheck> list_AchievementChecks = new List<AchievementCheck>();

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);

		AchievementCheck[] achievementChecks = gameObject.GetComponentsInChildren<AchievementCheck>();
		for (int i = 0; i < achievementChecks.Length; i++)
		{
			achievementChecks[i].thisControl = this;
			list_AchievementChecks.Add(achievementChecks[i]);
		}
	}

	private void Start()
	{
		InitChecks();
	}

	private void OnLevelWasLoaded(int level)
	{
		// The loading scene holds no SceneTypeSetting or UIControl; the scene it loads runs the checks
		if (Application.loadedLevelName == SceneLoadingManage.Loading)
		{
			return;
		}
		InitChecks();
	}

	/// <summary>
	/// 场景加载后初始化所有检测
	/// </summary>
	private void InitChecks()
	{
		AchievementCheck[] achievementChecks = list_AchievementChecks.ToArray();
		for (int i = 0; i < achievementChecks.Length; i++)
		{
			achievementChecks[i].InitCheck();
		}
	}

	/// <summary>
	/// 回收已完成的检测
	/// </summary>
	public void recycle(AchievementCheck achievementCheck)
	{
		if (list_AchievementChecks.Remove(achievementCheck))
		{
			Destroy(achievementCheck);
		}
	}
}
