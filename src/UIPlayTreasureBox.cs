/*
 * Shows how many treasure boxes the player holds and opens the treasure box screen on click,
 * pausing the game first. The count label refreshes on TreasureBoxManage's change event and once
 * in Start. Every intervalTime seconds, a check starts the shake effect only when the current box
 * has a grade, its remaining time is over, the effect is active and the treasure box screen is not
 * open.
 */
using UnityEngine;

public class UIPlayTreasureBox : MonoBehaviour {
	public UIButton btnTreasureBox;
	public UILabel labTrasureBoxNum;
	//闪光
	public SpecialEffectShake m_SpecialEffectShake;
	public UIPlay m_uiPlay;
	
	//检查的时间间隔
	public float intervalTime = 20;
	
	//当前时间·宝箱显示方式
	private void Start(){
		UIEventListener.Get(btnTreasureBox.gameObject).onClick += OnClickTreasureBox;
		TreasureBoxManage.RegisterChangeTreasureBoxNumListener(SetTrasureBoxInfo);
		SetTrasureBoxInfo();
		
		//开始循环检查
		InvokeRepeating("CheckIsCurrentTreasureBoxState", intervalTime, intervalTime);
	}
	private void OnDestroy(){
		TreasureBoxManage.UnRegisterChangeTreasureBoxNumListener(SetTrasureBoxInfo);
	}
	//宝箱闪烁的检查
	private void CheckIsCurrentTreasureBoxState(){
		//当前宝箱不为空，且时间时间小于零，且没有播放Lock动画时候，才开始闪烁
		if(TreasureBoxManage.currentTreasureBox.grade != TreasureBoxGrade.None && 
			TreasureBoxManage.GetTreasureBoxRemainTime() <= 0 && 
			m_SpecialEffectShake.isActiveAndEnabled && 
			!m_uiPlay.m_uiControl.uiTreasureBox.activeSelf){
			m_SpecialEffectShake.StartEffect();
		}
	}
	private void OnClickTreasureBox(GameObject button){
		Singleton<GameControl>.Instance.setPause();
		
		UITreasureBox.uiTreasureBoxType = UITreasureBox.UITreasureBoxType.Free;

		//点击之后停止播放闪烁特效
		if(m_uiPlay){
			m_uiPlay.m_uiControl.createTreasureBox();
		}
		m_SpecialEffectShake.StopEffect();
	}
	private void SetTrasureBoxInfo(){
		labTrasureBoxNum.text = string.Empty + TreasureBoxManage.hasTreasureBoxNum;
	}
}
