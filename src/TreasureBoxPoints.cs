/*
 * Editor tool for placing treasure box spawn points and exporting them to a text file. Four
 * parallel lists are kept index-aligned: marker spheres, group IDs, positions and grades. AddPoint
 * and ReducePoint insert or remove the same index in all four and then resync pointCount.
 * SetTreasureBoxGrade chooses the grade that new points receive and tints the marker material.
 * OnDrawGizmos shows only the markers of that grade. setName renumbers the markers. SaveData
 * writes the count and then one comma-separated line per point. The saved positions come from
 * list_TreasureBoxPositions, not from the spheres' current transforms.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

public class TreasureBoxPoints : MonoBehaviour {
	//索引
	public int pointCount;
	public int addIndexPoint;
	public int reduceIndexPoint;
	//materials
	public Material mat_Points;
	//圆半径
	public string fileName = "TreasureBoxPoints_City";
	/// <summary>
	/// Marker spheres are scaled to radius * 2, so the default of 1 gives a sphere 2 units across.
	/// </summary>
	public float radius = 1.0f;
	//宝箱类型
	public TreasureBoxGrade treasureBoxGrade = TreasureBoxGrade.Green;
	public List<TreasureBoxGrade> list_TreasureBoxGrades = new List<TreasureBoxGrade>();
	//宝箱点
	public List<Vector3> list_TreasureBoxPositions = new List<Vector3>();
	public List<int> list_TreasureBoxGroup = new List<int>();
	public List<GameObject> list_TreasureBoxPoints = new List<GameObject>();
	
	public void AddPoint(int indexPoint = 0)
	{
		// The upper bound is pointCount, so an out-of-range index appends: with 3 points, index 7
		// becomes 3.
		indexPoint = Mathf.Clamp(indexPoint,0,pointCount);
		GameObject newPoint = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		// The collider is removed at once, so the marker is visual only.
		DestroyImmediate(newPoint.GetComponent<Collider>());
		newPoint.transform.SetParent(transform);
		newPoint.transform.position = Vector3.zero;
		newPoint.transform.localScale = Vector3.one * (radius * 2);
		newPoint.gameObject.GetComponent<Renderer>().material = mat_Points;
		
		list_TreasureBoxPoints.Insert(indexPoint,newPoint);
		list_TreasureBoxGroup.Insert(indexPoint,1);
		// Records the sphere's position at insertion, which is Vector3.zero because of the line
		// above.
		list_TreasureBoxPositions.Insert(indexPoint,newPoint.transform.position);
		list_TreasureBoxGrades.Insert (indexPoint, treasureBoxGrade);
		pointCount = list_TreasureBoxPoints.Count;
	}
	
	public void ReducePoint(int indexPoint = 0)
	{
		// Invalid indices and an empty set are ignored, which keeps all four lists aligned.
		if(indexPoint < 0 || indexPoint >= pointCount || pointCount <= 0)
		{
			return ;
		}
		DestroyImmediate(list_TreasureBoxPoints[indexPoint]);

		list_TreasureBoxPoints.RemoveAt(indexPoint);
		list_TreasureBoxGroup.RemoveAt(indexPoint);
		list_TreasureBoxPositions.RemoveAt(indexPoint);
		list_TreasureBoxGrades.RemoveAt(indexPoint);
		pointCount = list_TreasureBoxPoints.Count;
	}
	
	//设置宝箱类型
	public void SetTreasureBoxGrade(TreasureBoxGrade _treasureBoxGrade)
	{
		treasureBoxGrade = _treasureBoxGrade;
		// Any grade other than the three colours, such as NULL, leaves the material's colour
		// unchanged.
		switch(treasureBoxGrade)
		{
		case TreasureBoxGrade.Green:
			mat_Points.SetColor("_Color",Color.green);
			break;
		case TreasureBoxGrade.Yellow:
			mat_Points.SetColor("_Color",Color.yellow);
			break;
		case TreasureBoxGrade.Red:
			mat_Points.SetColor("_Color",Color.red);
			break;
		}
	}
	
	public void setName()
	{
		for(int i=0;i<pointCount;i++)
		{
			// Names are zero-padded to three digits, so index 7 becomes "TreasureBoxPoint_007".
			list_TreasureBoxPoints[i].gameObject.name = "TreasureBoxPoint_" + string.Format("{0:D3}", i);

		}
	}
	public void OnDrawGizmos()
	{
		// Runs only in the Windows editor. It hides markers of other grades by scaling them to
		// zero and restores the current grade's markers to full size.
		if(Application.platform != RuntimePlatform.WindowsEditor)
		{
			return;
		}
		for(int i=0;i<pointCount;i++)
		{
			if(treasureBoxGrade == list_TreasureBoxGrades[i])
			{
				list_TreasureBoxPoints[i].transform.localScale = Vector3.one * (radius * 2);
			}
			else
			{
				list_TreasureBoxPoints[i].transform.localScale = Vector3.zero;
			}
		}
	}
	
	//保存数据
	public void SaveData()
	{
		string _fileName = fileName+".txt";
		// The path is relative to the working directory and uses Windows separators.
		string directoryPath = "Assets\\Resources\\GameData\\";
		if(!Directory.Exists(directoryPath))
		{
			Directory.CreateDirectory(directoryPath);
		}
		
		// Deletes any earlier file so the export replaces it completely.
		if(File.Exists(directoryPath + _fileName)){
			File.Delete(directoryPath+_fileName);
		}
		
		StreamWriter sw = new StreamWriter(directoryPath + _fileName);
		
		// The first line holds the number of point lines that follow.
		sw.WriteLine(pointCount);
		
		string temp = string.Empty;
		for(int i=0; i<pointCount; i++)
		{
			// Each line is grade as int, x, y, z with two decimals in invariant culture, then
			// group; a position of (1.234, 0, -5.5) in group 1 ends with "1.23,0.00,-5.50,1".
			temp = (int)list_TreasureBoxGrades[i] + "," 
				+ list_TreasureBoxPositions[i].x.ToString("0.00", CultureInfo.InvariantCulture) + "," 
				+ list_TreasureBoxPositions[i].y.ToString("0.00", CultureInfo.InvariantCulture) + "," 
				+ list_TreasureBoxPositions[i].z.ToString("0.00", CultureInfo.InvariantCulture) + "," 
				+ list_TreasureBoxGroup[i];
			
			sw.WriteLine(temp);
		}
		
		sw.Flush();
		sw.Close();
		Debug.Log("Succeed!");
	}
}
