/*
 * Lays out achievement entries in an NGUI grid, ordered by a custom comparison.
 */
using UnityEngine;

public class AchievementUIGrid : UIGrid
{
	// 自定义排序方式
	public static int SortAchievement (Transform a, Transform b)
	{
		AchievementSingle aSortInfo = a.GetComponent<AchievementSingle>();
		AchievementSingle bSortInfo = b.GetComponent<AchievementSingle>();

		if (aSortInfo != null && bSortInfo != null)
		{
			if (aSortInfo.achevementState < bSortInfo.achevementState)
			{
				return 1;
			} else 
			if (aSortInfo.achevementState > bSortInfo.achevementState)
			{
				return -1;
			}

			if (aSortInfo.GetStatusRatio() < bSortInfo.GetStatusRatio())
			{
				return 1;
			} else
			if (aSortInfo.GetStatusRatio() > bSortInfo.GetStatusRatio())
			{
				return -1;
			}

			return string.Compare (a.name, b.name);
		}
		else
		{
			return string.Compare (a.name, b.name);
		}
	}

	[ContextMenu("Execute")]
	public override void Reposition ()
	{
		// If the grid is not yet initialised during play, this only flags mReposition and returns,
		// so the layout waits until initialisation.
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
		{
			mReposition = true;
			return;
		}
		
		if (!mInitDone) Init();
		
		// Get a sorted list of children
		BetterList<Transform> ts = GetChildList();
		
		ts.Sort(SortAchievement);
		
		// Reposition all children
		ResetPosition(ts);
		
		// Re-wrap everything
		if (keepWithinPanel) ConstrainWithinPanel();

		// Notify the listener
		if (onReposition != null) 
		{
			onReposition();
		}
	}

}
