/*
 * Spawns the collectable treasure boxes for the current scene and tracks the live ones. A
 * coroutine first waits for the tutorial operation state to clear. It then reads the point count,
 * grade array, state array and point positions for City, Seaport or Mountain, and instantiates the
 * grade's prefab at each point whose state is 0. Each spawned box is parented here, gets its point
 * ID, group and a back-reference to this control, and is added to the list. recycle lets a box
 * remove itself, record its point through TreasureBoxBrithManage and be destroyed. The hide and
 * show methods toggle every listed box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreasureBoxControl : Singleton<TreasureBoxControl> {

	//宝箱
	public TreasureBox treasureBoxGreen;
	public TreasureBox treasureBoxYellow;
	public TreasureBox treasureBoxRed;
	//宝箱点
	private List<TreasureBox> list_TreasureBoxs = new List<TreasureBox>();


	//==================================================================

	void Start () {
		StartCoroutine(TutorialStart());
		//生成宝箱
	}

	/// <summary>
	/// Polls TutorialManage once per frame and loads no data until it reports false. A box that is
	/// picked up during the tutorial therefore cannot come from this control.
	/// </summary>
	IEnumerator TutorialStart(){
		while(TutorialManage.GetTutorialOperationState())
		{
			yield return new WaitForSeconds(0);
		}
		
		//读取数据
		int count = 0;
		TreasureBoxGrade[] treasureBoxGrade;
		int[] treasureBoxsState;
		TreasureBoxPointStruct[] treasureBoxsPointStruct;
		// In the default branch count is 0, so the spawn loop never runs. The one-element arrays
		// exist only so every variable is assigned.
		switch(GlobalData.SceneType)
		{
			case SceneType.City:
				count = TreasureBoxPointsData.GetTreasureBoxPoints_City_Number();
				treasureBoxGrade = TreasureBoxBrithManage.city_TreasureBoxsGrade;
				treasureBoxsState = TreasureBoxBrithManage.city_TreasureBoxsState;
				treasureBoxsPointStruct = TreasureBoxPointsData.GetTreasureBoxPoints_CityData();
				break;
			case SceneType.Seaport:
				count = TreasureBoxPointsData.GetTreasureBoxPoints_Seaport_Number();
				treasureBoxGrade = TreasureBoxBrithManage.seaport_TreasureBoxsGrade;
				treasureBoxsState = TreasureBoxBrithManage.seaport_TreasureBoxsState;
				treasureBoxsPointStruct = TreasureBoxPointsData.GetTreasureBoxPoints_SeaportData();
				break;
			case SceneType.Mountain:
				count = TreasureBoxPointsData.GetTreasureBoxPoints_Mountain_Number();
				treasureBoxGrade = TreasureBoxBrithManage.mountain_TreasureBoxsGrade;
				treasureBoxsState = TreasureBoxBrithManage.mountain_TreasureBoxsState;
				treasureBoxsPointStruct = TreasureBoxPointsData.GetTreasureBoxPoints_MountainData();
				Debug.Log(count);
				break;
			default:
				count = 0;
				treasureBoxGrade = new TreasureBoxGrade[1];
				treasureBoxsState = new int[1];
				treasureBoxsPointStruct = new TreasureBoxPointStruct[1];
				Debug.Log("TreasureBoxControl ScenesType");
				break;
		}
		
		//生成宝箱
		for(int i = 0; i < count; i ++)
		{
			// Only points with state 0 get a box. All three arrays are indexed by i, so each must
			// hold at least count entries.
			if(treasureBoxsState[i] == 0)
			{
				TreasureBox thisTreasureBox = null;
				// A NULL or unknown grade leaves thisTreasureBox null, so no box is spawned for
				// that point.
				switch(treasureBoxGrade[i])
				{
					case TreasureBoxGrade.Green:
						thisTreasureBox = Instantiate(treasureBoxGreen) as TreasureBox;
						break;
					case TreasureBoxGrade.Yellow:
						thisTreasureBox = Instantiate(treasureBoxYellow) as TreasureBox;
						break;
					case TreasureBoxGrade.Red:
						thisTreasureBox = Instantiate(treasureBoxRed) as TreasureBox;
						break;
					case TreasureBoxGrade.NULL:
					default:
						break;
				}
				//是否生成宝箱
				if(null != thisTreasureBox)
				{
					thisTreasureBox.transform.SetParent(transform);
					thisTreasureBox.transform.position = treasureBoxsPointStruct[i].position;
					thisTreasureBox.pointID = treasureBoxsPointStruct[i].pointID;
					thisTreasureBox.group = treasureBoxsPointStruct[i].groupID;
					thisTreasureBox.m_Control = this;
					list_TreasureBoxs.Add(thisTreasureBox);
				}
			}
		}
	}
	
	public void recycle(TreasureBox treasureBox)
	{
		// Remove returns false for a box that is not listed. A second recycle of the same box
		// therefore neither records state nor destroys anything.
		if(list_TreasureBoxs.Remove(treasureBox))
		{
			TreasureBoxBrithManage.SetTreasureBoxsState(treasureBox.pointID);
			Destroy(treasureBox.gameObject);
		}
	}

	public void HideTreasureBoxs()
	{
		// The count is read once. This is safe here because the loop only toggles active state and
		// never changes the list.
		for(int i = 0,count = list_TreasureBoxs.Count;i < count;i ++)
		{
			list_TreasureBoxs[i].gameObject.SetActive(false);
		}
	}
	
	public void ShowTreasureBoxs()
	{
		for(int i = 0,count = list_TreasureBoxs.Count;i < count;i ++)
		{
			list_TreasureBoxs[i].gameObject.SetActive(true);
		}
	}

}
