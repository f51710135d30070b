/*
 * The player car's own triggers in the trial run: passing a path point (tag PlayerPathPoint)
 * makes it the trailer's return point and opens the next one. UseTrailer brings the car back to
 * the last point passed, or to the trial's start before any, and tells the trial-trailer
 * listeners (achievements, analytics).
 */
using UnityEngine;

/// <summary>
/// Car triggers: the trial run's path points and trailer
/// </summary>
public class CarTrigger : MonoBehaviour {

	private CarSetting m_carSetting;

	/// <summary>
	/// Last path point passed, -1 before any
	/// </summary>
	private int currentPathPoint = -1;

	/// <summary>
	/// Sent when the trailer is used in a trial run
	/// </summary>
	private static System.Action OnTrialUseTrailer;

	void Awake(){
		m_carSetting = GetComponent<CarSetting>();
		SmallGameControl.RegisterOnSmallGameStartListener(OnSmallGameStart);
	}

	void OnDestroy(){
		SmallGameControl.UnRegisterOnSmallGameStartListener(OnSmallGameStart);
	}

	void OnTriggerEnter(Collider other){
		if(!other.gameObject.CompareTag("PlayerPathPoint")){
			return;
		}
		TrialPlayerPathPionts trialPlayerPathPionts = SmallGameControl.GetCurrentTrialPlayerPathPionts();
		if(null == trialPlayerPathPionts){
			return;
		}
		int index = trialPlayerPathPionts.list_Points.IndexOf(other.gameObject);
		if(index < 0){
			return;
		}
		currentPathPoint = index;
		SmallGameControl.SetCurrentTrialPlayerPathPionts(index);
	}

	/// <summary>
	/// Trailer: back to the last path point passed (to the start before any)
	/// </summary>
	public void UseTrailer(){
		TrialPlayerPathPionts trialPlayerPathPionts = SmallGameControl.GetCurrentTrialPlayerPathPionts();
		if(null != trialPlayerPathPionts && currentPathPoint >= 0){
			m_carSetting.SetPosition(trialPlayerPathPionts.list_PointPositions[currentPathPoint], trialPlayerPathPionts.list_EulerAngles[currentPathPoint], true);
		}else{
			m_carSetting.SetPosition(SmallGameControl.GetCurrentSmallGameInfo().tranSmallCarPosition, true);
		}

		if(null != OnTrialUseTrailer){
			OnTrialUseTrailer();
		}
	}

	void OnSmallGameStart(SmallGameInfoStruct smallGameInfoStruct){
		currentPathPoint = -1;
	}

	public static void RegisterOnTrialUseTrailerListener(System.Action listener){
		OnTrialUseTrailer += listener;
	}
	public static void UnRegisterOnTrialUseTrailerListener(System.Action listener){
		OnTrialUseTrailer -= listener;
	}
}
