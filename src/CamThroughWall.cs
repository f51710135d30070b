/*
 * Keeps the chase camera from ending up behind obstacles. GetThroughWallPosition receives the
 * desired camera position each frame and casts a ray from the look point above the target toward
 * it. When something on detectLayer is in the way, it blends the camera toward the hit, taking
 * about a second after the blocked state begins. The ray is cast only every 15 frames while the
 * path is clear, but every frame while blocked.
 */
using UnityEngine;

public class CamThroughWall : MonoBehaviour 
{
	public Transform _target;
	/// < summary>
	/// 检测层
	/// < /summary>
	public LayerMask detectLayer;
	/// <summary>
	/// 是否有障碍
	/// </summary>
	public bool isWall;
	/// < summary>
	/// 离障碍物最大的距离
	/// < /summary>
	public float maxRayDistance = 20f;
	Vector3 cameraDirToPlayer;
	RaycastHit hitInfo;
	Ray ray = new Ray();
	Vector3 wallPos;
	float time = 1.0f; 
	public float wallPosTimeSpeed = 5f;
	float cameraPosTimeSpeed = 1.0f;
	/// <summary>
	/// 障碍物跟摄像机的最小距离
	/// </summary>
	public float minDistanceToPlayer = 2f;
	
	public float targetHeightRatio = 0.5f;
	public float heightTarget = 5f;
	
	int nFrameCount = 15;
	public Vector3 GetThroughWallPosition(Vector3 originPosition)
	{
		time += Time.deltaTime;
		playerToCameraRay(originPosition);
		if(isWall)
		{
			// time counts seconds since the blocked state last began. Lerp clamps it, so the blend
			// completes after one second.
			return Vector3.Lerp(originPosition, wallPos, time);
		}
		// Once the path clears, the desired position is returned at once, without blending back.
		return originPosition;
	}
	
	void playerToCameraRay(Vector3 originPosition)
	{
		if (Time.frameCount % nFrameCount == 0 || isWall) 
		{
			// The ray length equals the distance to the desired position, so obstacles beyond the
			// camera are ignored.
			maxRayDistance = Vector3.Distance(originPosition, _target.position + Vector3.up * targetHeightRatio * heightTarget);
			cameraDirToPlayer = (originPosition - (_target.position + Vector3.up * targetHeightRatio * heightTarget)).normalized;
			ray.origin =  _target.position + Vector3.up * targetHeightRatio * heightTarget;
			ray.direction = cameraDirToPlayer; 
			float distance = 0.0f;
			
			if (Physics.Raycast(ray, out hitInfo, maxRayDistance, detectLayer) == true) 
			{ 
				//1.判断如果与障碍之间的距离小于2时候,就直接将射线的origin + 最小检测距离为离体的距离~
				float hitPointDistance = Vector3.Distance(hitInfo.point, ray.origin);
				wallPos = ray.origin + (hitPointDistance * cameraDirToPlayer);
				// When the hit is closer than minDistanceToPlayer, the height comes from that
				// minimum distance along the ray, while x and z come from the hit point itself.
				if(hitPointDistance < minDistanceToPlayer)
				{
					wallPos = ray.origin + (minDistanceToPlayer * cameraDirToPlayer);
					wallPos.x = hitInfo.point.x;
					wallPos.z = hitInfo.point.z;
				}
				// time resets only when the blocked state begins, so later hits in the same state
				// move the goal without restarting the blend.
				if(!isWall)
				{
					isWall = true;
					time = 0.0f;
				}
				distance = Vector3.Distance(wallPos, transform.position);
				float moveTime = distance / wallPosTimeSpeed;
				cameraPosTimeSpeed = 1 / moveTime;
			}
			else
			{
				if(isWall)
				{
					isWall = false;
					time = 0.0f;
				}
			}
		}
	}
}
