/*
 * Shows the treasure box count and a countdown for the current box on the car screen. The count is
 * refreshed by a TreasureBoxManage listener, added in Awake and removed in OnDestroy. The timer is
 * recomputed every frame in LateUpdate and hidden when there is no current box. Clicking the
 * button opens the treasure box screen in Free mode through the car show's UIControl.
 */
using UnityEngine;
using CarFactory;

public class UICarShowTreasureBox : MonoBehaviour
{
		public UIButton btnTreasureBox;
		public UILabel labTrasureBoxNum;
		public UILabel labTime;
		public GameObject timefloor;
		private long totalTime = 0;
		public UICarShow m_uiCarShow;

		void  Awake ()
		{
				UIEventListener.Get (btnTreasureBox.gameObject).onClick += OnClickTreasureBox;
				setTrasureBoxInfo ();
				TreasureBoxManage.RegisterChangeTreasureBoxNumListener (setTrasureBoxInfo);
		}
		
		void OnDestroy()
		{
			TreasureBoxManage.UnRegisterChangeTreasureBoxNumListener (setTrasureBoxInfo);
		}

		void  LateUpdate ()
		{
				if (TreasureBoxManage.currentTreasureBox.grade!= TreasureBoxGrade.NULL) {
						NGUITools.SetActive (timefloor, true);

						long remainTime = TreasureBoxManage.GetTreasureBoxRemainTime();

						if (remainTime > 0) {
								// Splits the remaining seconds into parts; for example, 3725 gives
								// hour 1, min 2, sec 5, shown as 01:02:05.
								int hour = (int)(remainTime / 3600);
								int min = (int)((remainTime - hour * 3600) / 60);
								int sec = (int)(remainTime - hour * 3600 - min * 60);
		
								string timeStrByHour = string.Format ("{0:00}:{1:00}:{2:00}", hour, min, sec);
								labTime.text = timeStrByHour;		
			
						} else {
								// Compares first so the label is written only when it is not
								// already Ready.
								if (!labTime.text.Equals ("Ready"))
										labTime.text = "Ready";
						}

				} else {
						NGUITools.SetActive (timefloor, false);
				}
		}

		 void  OnClickTreasureBox (GameObject button)
		{
				UITreasureBox.uiTreasureBoxType = UITreasureBox.UITreasureBoxType.Free;
				m_uiCarShow.m_uiControl.createTreasureBox ();
		}

		void  setTrasureBoxInfo ()
		{

				labTrasureBoxNum.text = string.Empty+TreasureBoxManage.hasTreasureBoxNum;
		}
}
