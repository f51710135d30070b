/*
 * Mirrors the free treasure box panel while waiting for a box to open. Start caches the panel's
 * time label, tap label, open button and floor texture. Update then copies their text, active
 * state, position and rotation onto the tutorial's own copies every frame. A hint prefab appears
 * 2.8 seconds after Start, and the open-box event recycles the tutorial.
 */
using UnityEngine;

public class UITutorial_OpenTreasureBox : UITutorial {

	
	private UILabel openTime;
	private UILabel tapOpen;
	private Transform treasure;
	private Transform treasureFloor;
	public UILabel tutorial_openTime;
	public UILabel tutorial_TapOpen;
	public Transform tutorial_treasure;
	public Transform tutorial_treasureFloor;
	[Header("Hint Position_02")]
	public Transform hintPosition_02;
	
	void Start() {
		UITreasureBox uiTreasureBox = FindObjectOfType<UITreasureBox>();
		if (uiTreasureBox) {
			// The listener is registered only when the panel exists. OnOpenTreasureBox and
			// OnDestroy both unregister it, so a destroyed tutorial is not called back.
			TreasureBoxManage.RegisterOnOpenTreasureBoxListener(OnOpenTreasureBox);
			this.openTime = uiTreasureBox.m_uiTreasureBoxFree.lab_OpenBoxTime;
			this.tapOpen = uiTreasureBox.m_uiTreasureBoxFree.lab_TapToOpen;
			this.treasure = uiTreasureBox.m_uiTreasureBoxFree.btnOpen.transform;
			this.treasureFloor = uiTreasureBox.m_uiTreasureBoxFree.textureTreasureFloor.transform;
		}
		// Scheduled whether or not the panel was found, so the hint can appear even without the
		// cached targets.
		Invoke("Init", 2.8f);
	}

	void Init() {
		if (hintPosition_02) {
			GameObject hint = Instantiate(thisControl.prefab_Hint) as GameObject;
			hint.transform.SetParent(transform);
			hint.transform.localScale = Vector3.one;
			hint.transform.position = hintPosition_02.position;
			hint.transform.eulerAngles = hintPosition_02.eulerAngles;
		}
	}
	
	void OnDestroy() {
		TreasureBoxManage.UnRegisterOnOpenTreasureBoxListener(OnOpenTreasureBox);
	}
	
	void OnOpenTreasureBox(TreasureBoxGrade grade) {
		TreasureBoxManage.UnRegisterOnOpenTreasureBoxListener(OnOpenTreasureBox);
		thisControl.Recycle(this);
	}
	
	void Update() {
		if (null != tutorial_openTime && null != openTime) {
			tutorial_openTime.text = openTime.text;
		}
		if (null != tutorial_TapOpen && null != tapOpen) {
			NGUITools.SetActive(tutorial_TapOpen.gameObject, tapOpen.gameObject.activeSelf);
		}
		if (null != tutorial_treasure && null != treasure) {
			tutorial_treasure.position = treasure.position;
		}
		if (null != tutorial_treasureFloor && null != treasureFloor) {
			tutorial_treasureFloor.eulerAngles = treasureFloor.eulerAngles; 
		}
	}
}
