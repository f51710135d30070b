/*
 * Plays scale effects on up to seven grid rows in view, sorting the grid children first and
 * delaying each later row by another 0.15 seconds.
 */
using UnityEngine;

public class ScrollViewAppear : MonoBehaviour {

	public UIGrid m_uiCrid;
	public UIScrollView m_uiScrollView;

	public float offsetY=120;
	

	public void StartEffectScrollView(){
		// 给Grid子物体排序
		BetterList<Transform> childs = m_uiCrid.GetChildList();
		childs.Sort(AchievementUIGrid.SortAchievement);
		Vector4 size = m_uiScrollView.panel.finalClipRegion;
		// The first visible row comes from the clip region's y offset: size.y=-600, offsetY=120
		// and cellHeight=120 give (600-120)/120 = 4.
		int start = (int)((-size.y-offsetY) / m_uiCrid.cellHeight);
		
		for (int i = start; i < start + 7 && i < childs.size; ++i) {
			SpecialEffectScale scale = childs[i].gameObject.GetComponentInChildren<SpecialEffectScale>();
			if (null != scale) {
				// The first played row waits 0.15 s and the seventh waits 1.05 s.
				scale.waitTime = (i-start+1)* 0.15f;
				scale.StartEffect();
			}
			
		}

	}
}
