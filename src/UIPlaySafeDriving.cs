/*
 * Times a safe driving small game upward from zero and shows how many hits the player still has
 * left. Both hit labels turn red at three or fewer. The run ends either when the remaining hits
 * reach zero or when SmallGameControl raises its settlement event. In both cases the game is
 * paused, the elapsed time is stored only if hits remain, and the play UI opens the small game
 * decision screen. Pause and resume listeners freeze and restart the timer.
 */
using UnityEngine;

public class UIPlaySafeDriving : MonoBehaviour {
	public UILabel labTime;
	public UILabel labRemain;
	public UILabel labRemainToHit;
	
	public UIPlay m_uiPlay;

	private float pastTime = 0;
	private bool isRunning = false;
	
	private void LateUpdate () {
		if(isRunning){
			//记录时间
			pastTime += Time.deltaTime;
			labTime.text = string.Format ("{0:0}:{1:00}:{2:000}", (int)pastTime/60, (int)pastTime % 60,(int)((pastTime-(int)pastTime)*1000));

			//显示碰撞次数
			int remainToHit = SmallGameControl.GetRemainToHitTimes();
			labRemainToHit.text = string.Empty + remainToHit;
			//显示碰撞次数变成红色
			if(remainToHit <= 3 && labRemainToHit.color != Color.red){
				labRemain.color = Color.red;
				labRemainToHit.color = Color.red;
			}else if(remainToHit > 3 && labRemainToHit.color != Color.white){
				labRemain.color = Color.white;
				labRemainToHit.color = Color.white;
			}
			//碰撞结算
			if(remainToHit <= 0){
				// Settlement clears isRunning, so this branch fires only once per run.
				OnSmallGameSettlement();
			}
		}
	}

	private void OnEnable(){
		isRunning = true; 
		pastTime = 0;
		GameControl.RegisterOnPauseListener(OnGamePause);
		GameControl.RegisterOnResumeListener(OnGameResume);

		SmallGameControl.RegisterOnSmallGameSettlementListener(OnSmallGameSettlement);
	}
	private void OnDisable(){
		GameControl.UnRegisterOnPauseListener(OnGamePause);
		GameControl.UnRegisterOnResumeListener(OnGameResume);

		SmallGameControl.UnRegisterOnSmallGameSettlementListener(OnSmallGameSettlement);
	}
	private void OnGamePause(){
		isRunning = false; 
	}
	private void OnGameResume(){
		isRunning = true; 
	}
	private void OnSmallGameSettlement(){
		isRunning = false; 
		Singleton<GameControl>.Instance.setPause();
		
		//a lost run records no time
		if(SmallGameControl.GetRemainToHitTimes() > 0){
			SmallGameControl.SetCurrentPlayerCrossTime(pastTime);
		}
		
		m_uiPlay.setPlaySmallGameType(false);
		m_uiPlay.setActive(false);
		m_uiPlay.m_uiControl.createSmallGameDecision();
	}
}
