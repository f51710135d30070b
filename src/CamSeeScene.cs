/*
 * Flies the camera along a list of waypoint transforms for the intro, blending position and
 * rotation between consecutive points. Enabling it loads the current trial's path, snaps to the
 * first point and starts the first segment. Each segment's duration comes from its length. After
 * the last point it resets and asks CamCarControl to close it, which turns the follow camera back
 * on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamSeeScene : MonoBehaviour
{
	public List<GameObject> list_aimPoints;
	public int nextIndex = 0;
	public int frontIndex = 0;
	public float followSpeed = 15f;
	public float minTimeFollowSpeed = 0.5f;
	public float maxTimeFollowSpeed = 1.5f;

	float time;
	float timeFollowSpeed;
	// The scene's own points, flown when the current game has no trial path.
	List<GameObject> list_sceneAimPoints;

	void Awake()
	{
		list_sceneAimPoints = list_aimPoints;
	}

	void OnEnable()
	{
		list_aimPoints = list_sceneAimPoints;
		if(null != SmallGameControl.GetCurrentTrialCameraPathPionts())
		{
			list_aimPoints = SmallGameControl.GetCurrentTrialCameraPathPionts().list_Points;
		}

		// With one point or none, the camera isn't snapped and no segment is blended.
		if(null != list_aimPoints && list_aimPoints.Count > 1)
		{
			transform.position = list_aimPoints[0].transform.position;
			transform.rotation = list_aimPoints[0].transform.rotation;
		}
		nextIndex = 0;
		frontIndex = 0;
		CalculationNextPoint();
	}

	void LateUpdate()
	{
		// time is the fraction of the current segment covered, from 0 to 1.
		time += timeFollowSpeed * Time.deltaTime;
		if(time < 1.0f)
		{
			if(list_aimPoints.Count > 1)
			{
				transform.position = Vector3.Lerp(list_aimPoints[frontIndex].transform.position, list_aimPoints[nextIndex].transform.position, time);
                transform.rotation = Quaternion.Lerp(list_aimPoints[frontIndex].transform.rotation, list_aimPoints[nextIndex].transform.rotation, time);
			}
		}
		else
		{
			CalculationNextPoint();
		}
	}

	void CalculationNextPoint()
	{
		frontIndex = nextIndex;
		nextIndex ++;
		if(nextIndex >= list_aimPoints.Count)
		{
			// Past the last point, the reset leaves both indices at 0. The zero-length segment
			// below then gets an infinite rate, which the clamp turns into maxTimeFollowSpeed.
			FinishSeeSence();
		}
		if(list_aimPoints.Count > 1)
		{
			float disabce = Vector3.Distance(list_aimPoints[frontIndex].transform.position, list_aimPoints[nextIndex].transform.position);
			// The rate in segments per second equals followSpeed over length. Example: a 30 m
			// segment at 15 gives 0.5, so 2 seconds; a 5 m segment gives 3, clamped to 1.5, so
			// about 0.67 seconds.
			timeFollowSpeed = 1 / (disabce / followSpeed);
			timeFollowSpeed = Mathf.Clamp(timeFollowSpeed, minTimeFollowSpeed, maxTimeFollowSpeed);
		}
		time = 0;
	}

	void FinishSeeSence()
	{
		nextIndex = frontIndex = 0;
		Singleton<CamCarControl>.Instance.CloseSeeScene();
	}
}
