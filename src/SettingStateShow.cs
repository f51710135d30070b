/*
 * Shows the state of one settings switch (music, sound, notifications): its "on" object while the
 * switch is on, its "off" object while it is off.
 */
using UnityEngine;

public class SettingStateShow : MonoBehaviour
{
	public GameObject stateOn;
	public GameObject stateOff;

	/// <summary>
	/// 显示开关状态
	/// </summary>
	public void SetState(bool state)
	{
		NGUITools.SetActive(stateOn, state);
		NGUITools.SetActive(stateOff, !state);
	}
}
