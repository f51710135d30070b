/*
 * Each new hint hides the one started before it through the shared static instance. In Time mode
 * the hint recycles itself after AliveTime seconds, while Trigger mode schedules nothing here.
 */
using UnityEngine;

public class UITutorial_HintAppear : UITutorial {

	public enum HintAppearType {
		Time = 1,
		Trigger = 2,
	}

	//基于什么类型的结束
	public HintAppearType hintAppearType = HintAppearType.Time;
	public float AliveTime = 1;

	private static UITutorial_HintAppear instance = null;

	void Start() {
		if (null != instance) {
			NGUITools.SetActive(instance.gameObject, false);
		}
		instance = this;
		if (hintAppearType == HintAppearType.Time) {
			Invoke("RecycleSelf", AliveTime);
		}
	}

	void RecycleSelf() {
		thisControl.Recycle(this);
	}
	
}
