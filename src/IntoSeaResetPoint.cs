/*
 * Keeps a list of reset points, the child transforms of this object. Refresh rebuilds it from the
 * children and AddPoint creates a new child. The points are drawn as blue spheres in the Windows
 * editor. FindFixResetPoint returns the point nearest to a car position.
 */
using UnityEngine;
using System.Collections.Generic;
public class IntoSeaResetPoint : Singleton<IntoSeaResetPoint> {
	public List<Transform> list_Points=new List<Transform>();

	public void Refresh(){
		list_Points.Clear ();
	    list_Points.AddRange (gameObject.GetComponentsInChildren<Transform> ());
		// GetComponentsInChildren also returns this object's own transform, so it is removed here.
		list_Points.Remove (transform);
	}
	public void AddPoint(){
		GameObject ResetPointGameObject=new GameObject ("ResetPoint");
		ResetPointGameObject.transform.SetParent (transform);

		list_Points.Add (ResetPointGameObject.transform);
	}

	public void OnDrawGizmos(){
		if (Application.platform != RuntimePlatform.WindowsEditor)
			return;
		Gizmos.color = Color.blue;
						for (int i = 0; i < list_Points.Count; i++) {
								if(null!=list_Points[i])
								    Gizmos.DrawSphere (list_Points [i].position, 2f);
						}
	}
	/// <summary>
	/// A linear scan by straight-line distance. The strict &lt; keeps the first of equally near
	/// points. Each list entry must be non-null here, unlike in the gizmo loop.
	/// </summary>
	public void FindFixResetPoint(Vector3 carPosition,out Vector3 resetPosition ,out Vector3 resetEulerAngle){
          //find current postion for result
		int resultIndex=-1;
		float resultDistance=float.MaxValue;
		int countLength = list_Points.Count;
		for (int i = 0; i <countLength; i++) {
			float cacheDistance=(carPosition-list_Points[i].position).magnitude;
			if(cacheDistance<resultDistance){
				resultDistance=cacheDistance;
				resultIndex=i;
			}
		}
		if (resultIndex != -1) {
						resetPosition = list_Points [resultIndex].position;
						// Returns the point's world rotation as Euler angles.
						resetEulerAngle = list_Points [resultIndex].eulerAngles;
				} else {
						resetPosition = list_Points [0].position;
						resetEulerAngle = list_Points [0].eulerAngles;
				}
	}
}
