/*
 * Edits a player path as trigger markers. Each point is a cube primitive stripped of its mesh but
 * keeping a 3×1×3 trigger box. It is held in list_Points, with parallel lists of its position and
 * Euler angles at insertion. Adding and reducing keep the lists aligned by index. OnDrawGizmos
 * marks the points in red, setPath renames them, and OpenNextPathPoints leaves only one point
 * active.
 */
using UnityEngine;  
using System.Collections.Generic;
public class TrialPlayerPathPionts:MonoBehaviour{
	public string pathName = string.Empty;

	public bool IsShowDraw = true;

	public int pathPointCount;

	public int addIndexPoint;
	
	public int reduceIndexPoint;

	public List<GameObject> list_Points = new List<GameObject>();

	public List<Vector3> list_EulerAngles = new List<Vector3>();

	public List<Vector3> list_PointPositions = new List<Vector3>();

	public void AddPathPoint(int indexPathPoint = 0)
	{
		// Clamping to 0..pathPointCount lets an index equal to the count append at the end.
		indexPathPoint = Mathf.Clamp(indexPathPoint, 0, pathPointCount); 

		GameObject newGameObject = GameObject.CreatePrimitive (PrimitiveType.Cube);
		Object.DestroyImmediate(newGameObject.GetComponent<MeshFilter>());
		Object.DestroyImmediate(newGameObject.GetComponent<MeshRenderer>());
		newGameObject.transform.parent = transform;
		// The cube's own BoxCollider is kept and made a trigger, so it raises trigger events
		// instead of blocking movement.
		BoxCollider bc = newGameObject.transform.GetComponent<BoxCollider>();
		bc.isTrigger = true;
		bc.size = new Vector3 (3, 1, 3);
		// Every point but the first is placed 10 units along x from the previous stored position.
		if (indexPathPoint - 1 >= 0) {
			newGameObject.transform.position = list_PointPositions [indexPathPoint - 1] + new Vector3 (10f, 0, 0);
		}
		list_Points.Insert (indexPathPoint, newGameObject);
		list_PointPositions.Insert (indexPathPoint, newGameObject.transform.position);
		list_EulerAngles.Insert (indexPathPoint, newGameObject.transform.eulerAngles);
		pathPointCount = list_Points.Count;
	}
	
	public void ReducePathPoint(int indexPathPoint = 0)
	{
		if (indexPathPoint < 0 || indexPathPoint >= pathPointCount) {
			return;	
		}
		DestroyImmediate (list_Points [indexPathPoint]);
		list_EulerAngles.RemoveAt(indexPathPoint);
		list_PointPositions.RemoveAt(indexPathPoint);
		list_Points.RemoveAt (indexPathPoint);
		pathPointCount = list_Points.Count; 
	}

   public void OnDrawGizmos()
    {
        // Gizmos are drawn only when running in the Windows editor; other editors draw nothing.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            return;
        }
		if (!IsShowDraw) {
			return;
		}
		Gizmos.color = Color.red;
		// Relies on pathPointCount matching list_Points, which add and reduce keep in step.
		for (int i = 0; i < pathPointCount; i++) {
			// Uses each marker's live position, unlike list_PointPositions, which is fixed at
			// insertion.
			Gizmos.DrawSphere(list_Points[i].transform.position,2);
		}
	}
	
	public void setPath()
	{
		if (pathPointCount <= 1) {
			return;
		}
		for (int i = 0; i < pathPointCount; i++) {
			list_Points [i].gameObject.name = "Point_" + string.Format ("{0:D3}",i);
		}
	}
	
	public void OpenNextPathPoints(int currentPathfPoints)
	{
		// The clamp to -1..count-2 keeps the next index valid: -1 shows point 0, and with 5 points
		// a value of 9 becomes 3 and shows point 4. At least one point must exist.
		currentPathfPoints = Mathf.Clamp (currentPathfPoints, -1, pathPointCount - 2);
		// Every point is turned off first, so only the chosen next point stays active.
		for (int i = 0; i < pathPointCount; i++) {
			list_Points[i].gameObject.SetActive(false);	
		}
		list_Points[currentPathfPoints + 1].gameObject.SetActive(true);
	}
}
