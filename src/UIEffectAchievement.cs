/*
 * Shows queued achievement descriptions one after another, each for showTime seconds, then
 * deactivates itself. Queuing an id also activates the object, and HelpShowFront starts the
 * draining coroutine unless it is already running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEffectAchievement : UISpecialEffectUser 
{
	public UILabel lab_AchievementInfo;
		
	public float showTime = 3;
		
	private float time;		
	private bool isRunning = false;
	
	private Queue<int> show_achievementID = new Queue<int>();
	
	public override void HelpShowFront ()
	{
		// The guard keeps one coroutine draining the queue; ids enqueued meanwhile are shown in
		// turn.
		if (!isRunning)
		{
			StartCoroutine(TimeDetect());	
		}
		
	}

	public void setShowAchievement(int achievementID)
	{
		show_achievementID.Enqueue(achievementID);
		
		SpecialEffectControl.SetActive(this.gameObject, true);
	}

	private IEnumerator TimeDetect()	
	{				
		isRunning = true;		
		time = 0;
							
		while (show_achievementID.Count > 0)
		{			
			int currentAchievementID = show_achievementID.Dequeue();			
		
			lab_AchievementInfo.text = AchievementData.GetAchievementStruct(currentAchievementID).describeInfo;
		
			time = 0;
			
			// Timing is counted per frame, so 3 s at 60 fps takes about 180 frames. The last
			// description stays up a full showTime before hiding.
			while (time <= showTime)
			{
				time += Time.deltaTime;			
				
				yield return new WaitForSeconds(0);
			}
		}
		
		isRunning = false;
		
		SpecialEffectControl.SetActive(this.gameObject, false);
	}
		
}
