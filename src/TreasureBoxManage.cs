/*
 * Tracks the player's owned treasure boxes in Length slots and the one box being timed open, and
 * saves both to PlayerPrefs. Init must run first, because it creates the slot objects; before
 * that, AddMyTreasureBox and ReduceMyTreasureBox would touch null entries. AddMyTreasureBox fills
 * the first empty slot. SetCurrentTreasureBox starts a timer only when no box is being opened.
 * GetTreasureBoxRemainTime measures that timer against server time, and OpenCurrentTreasureBox
 * rolls and grants rewards through TreasureBoxOpenManage and then clears the current box. Every
 * change is written back through SaveMyTreasureBoxData. Listeners added with the Register methods
 * are told when the count changes, when a box is gained and when one is opened.
 */
using UnityEngine;
using System;

//宝箱信息结构
public class TreasureBoxStruct
{
	public TreasureBoxGrade grade;
	
	/// <summary>
	/// Defaults to NULL, which the code treats as an empty slot or no box being opened.
	/// </summary>
	public TreasureBoxStruct(TreasureBoxGrade _grade = TreasureBoxGrade.NULL) {
		grade = _grade;
	}
}

public static class TreasureBoxManage {
	#region 事件
	
	/// <summary>
	/// Receives the gained box's grade together with the position and group passed to
	/// AddMyTreasureBox.
	/// </summary>
	public delegate void VoidDelegateGrade(TreasureBoxGrade grade, Vector3 position, int group);
	public delegate void GradeDelegate(TreasureBoxGrade grade);
	
	/// <summary>
	/// Private so that only this class raises them; outside code subscribes through the Register
	/// and UnRegister methods.
	/// </summary>
	private static System.Action ChangeTreasureBoxNum;
	private static VoidDelegateGrade OnGetTreasureBox;
	private static GradeDelegate OnOpenTreasureBox;
	#endregion
	

	//==================================================================

	//不同等级的宝箱打开时间
	public static long GreenTreasureBoxTime = 1800;	//xx分钟
	/// <summary>
	/// These durations are compared with elapsed server time, so they share its unit; yellow is 8
	/// times green and red is 16 times green.
	/// </summary>
	public static long YellowTreasureBoxTime = 14400;
	public static long RedTreasureBoxTime = 28800;
	//当前打开宝箱的等级
	private static int currentTreasureBoxGrade = 0;
	//宝箱开始正在打开宝箱
	private static long openingBoxStartTime = 0;
	//正处于打开宝箱状态
	public static bool IsCurrentTreasureBoxState = false;
	//当前打开宝箱
	public static TreasureBoxStruct currentTreasureBox = new TreasureBoxStruct(TreasureBoxGrade.Red);
	
	//拥有宝箱的上限个数
	public static int Length = 5;
	//已拥有宝箱的个数
	public static int hasTreasureBoxNum = 0;
	//用来本地Save
	private static int[] m_treasureBoxGrades = new int[Length];
	//玩家已拥有的宝箱
	public static TreasureBoxStruct[] m_treasureBoxs = new TreasureBoxStruct[Length];
	
	/// <summary>
	/// Rebuilds every slot from PlayerPrefs keys "M_TREASUREBOXGRADES0" to "M_TREASUREBOXGRADES4"
	/// and counts the non-NULL ones.
	/// </summary>
	public static void Init()
	{
		//拥有宝箱的个数
		hasTreasureBoxNum = 0;
		//玩家已拥有的宝箱,读档
		string prefs_name = string.Empty;
		for(int i=0;i<Length;i++){
			prefs_name = "M_TREASUREBOXGRADES" + i;
			m_treasureBoxGrades[i] = PlayerPrefs.GetInt(prefs_name, 0);
			m_treasureBoxs[i] = new TreasureBoxStruct(TreasureBoxGrade.NULL);
			m_treasureBoxs[i].grade = (TreasureBoxGrade)m_treasureBoxGrades[i];
			if(m_treasureBoxs[i].grade != TreasureBoxGrade.NULL)
			{
				hasTreasureBoxNum ++;
			}
		}
		//正在开的宝箱等级
		currentTreasureBoxGrade = PlayerPrefs.GetInt("CURRENTTREASUREBOXGRADE", 0);
		// The start time read next falls back to the current server time when none was saved. It
		// is stored as a string because a long does not fit PlayerPrefs' int setter.
		currentTreasureBox.grade = (TreasureBoxGrade)currentTreasureBoxGrade;
		//正在开的宝箱的开始时间
		openingBoxStartTime = Int64.Parse(PlayerPrefs.GetString("OPENINGBOXSTARTTIME", Platform.GetServerTime().ToString()));
		
		// Notifies listeners so any display of the count refreshes after loading.
		if(ChangeTreasureBoxNum != null)
		{
			ChangeTreasureBoxNum();
		}
	}
	
	public static bool IsFullMyreasureBox()
	{
		return hasTreasureBoxNum >= Length;
	}
	
	public static void SetCurrentTreasureBox(TreasureBoxGrade grade)
	{
		// Ignored while another box is being opened or when given NULL. Otherwise it restarts the
		// clock at the current server time and clears the ready flag.
		if( currentTreasureBox.grade == TreasureBoxGrade.NULL && grade != TreasureBoxGrade.NULL ){
			currentTreasureBox.grade = grade;
			currentTreasureBoxGrade = (int)grade;
			openingBoxStartTime = TimeManage.GetServerTime();
			IsCurrentTreasureBoxState = false;
			//保存数据
			SaveMyTreasureBoxData();
		}
	}
	
	public static void OpenCurrentTreasureBox()
	{
		// Rewards are granted first. Listeners then receive the grade before it is reset to NULL,
		// so they can tell which box was opened. With no current box the roll grants nothing.
		TreasureBoxOpenManage.OpenTreasureBox(currentTreasureBox.grade);
		//宝箱是否正处于打开状态清零
		IsCurrentTreasureBoxState = false;
		if(OnOpenTreasureBox != null)
		{
			OnOpenTreasureBox(currentTreasureBox.grade);
		}
		currentTreasureBox.grade = TreasureBoxGrade.NULL;
		currentTreasureBoxGrade = 0;
		//保存数据
		SaveMyTreasureBoxData();
	}

	public static void OpenPayTreasureBox()
	{
		TreasureBoxOpenManage.OpenTreasureBoxPay();
	}
	
	/// <summary>
	/// Writes the grade into the first empty slot. When no slot is empty, no slot changes, the
	/// count stays clamped at Length, and both events still fire.
	/// </summary>
	public static void AddMyTreasureBox(TreasureBoxGrade grade, Vector3 position, int group)
	{
		if(grade == TreasureBoxGrade.NULL)
		{
			return ;
		}
		for(int i=0;i<Length;i++){
			if(m_treasureBoxs[i].grade == TreasureBoxGrade.NULL)
			{
				m_treasureBoxs[i].grade = grade;
				m_treasureBoxGrades[i] = (int)grade;
				break;
			}
		}
		hasTreasureBoxNum ++;
		hasTreasureBoxNum = Mathf.Clamp(hasTreasureBoxNum,0,Length);
		if(ChangeTreasureBoxNum != null)
		{
			ChangeTreasureBoxNum();
		}
		
		if(OnGetTreasureBox != null)
		{
			OnGetTreasureBox(grade, position, group);
		}
		//保存数据
		SaveMyTreasureBoxData();
	}
	
	//使用宝箱
	public static void ReduceMyTreasureBox(int _index)
	{
		// Indices outside 0 to Length-1 are ignored. A valid index is emptied whatever it held.
		if(_index < 0 || _index >= Length)
		{
			return;
		}
		m_treasureBoxs[_index].grade = TreasureBoxGrade.NULL;
		m_treasureBoxGrades[_index] = 0;
		
		// The count is kept within 0 to Length after the decrement.
		hasTreasureBoxNum --;
		hasTreasureBoxNum = Mathf.Clamp(hasTreasureBoxNum,0,Length);
		if(ChangeTreasureBoxNum != null)
		{
			ChangeTreasureBoxNum();
		}
		//保存数据
		SaveMyTreasureBoxData();
	}
	
	public static void ReduceTreasureBoxTime(int reduceTime)
	{
		// Moving the start earlier shortens the remaining time by the same amount: with 1000 left,
		// reducing by 300 leaves 700. Only the start time is saved.
		openingBoxStartTime -= reduceTime;
		PlayerPrefs.SetString("OPENINGBOXSTARTTIME", openingBoxStartTime.ToString());
	}
	//正在开的宝箱的剩余时间
	public static long GetTreasureBoxRemainTime()
	{
		// Once the box is marked ready this returns 0 without reading the clock.
		if(IsCurrentTreasureBoxState)
		{
			return 0;
		}
		long serverTime = TimeManage.GetServerTime();
		long currentBoxTime = 0;
		long remainTime = 0;
		switch(currentTreasureBox.grade)
		{
		case TreasureBoxGrade.NULL:
			currentBoxTime = 0;
			break;
		case TreasureBoxGrade.Green:
			currentBoxTime = GreenTreasureBoxTime;
			break;
		case TreasureBoxGrade.Yellow:
			currentBoxTime = YellowTreasureBoxTime;
			break;
		case TreasureBoxGrade.Red:
			currentBoxTime = RedTreasureBoxTime;
			break;
		default:
			currentBoxTime = 0;
			break;
		}
		// Example: a Green box started at 1000 with server time 2500 gives 1800 - 1500 = 300
		// remaining. A NULL box has duration 0, so any elapsed time makes the result 0 or less and
		// sets the ready flag.
		remainTime = currentBoxTime - (serverTime - openingBoxStartTime);
		if(remainTime <= 0)
		{
			IsCurrentTreasureBoxState = true;
		}
		return remainTime;
	}
	
	public static long GetTutorialTreasureBoxRemainTime()
	{
		long serverTime = TimeManage.GetServerTime();
		// Uses a fixed duration of 3 regardless of grade and skips the ready-flag shortcut. It
		// shares the same start time and ready flag.
		long currentBoxTime = 3;
		long remainTime = 0;
		remainTime = currentBoxTime - (serverTime - openingBoxStartTime);
		if(remainTime <= 0)
		{
			IsCurrentTreasureBoxState = true;
		}
		return remainTime;
	}
	
	//保存数据，save
	private static void SaveMyTreasureBoxData()
	{
		// Writes the whole state on every call: start time, current grade and all Length slot
		// values.
		PlayerPrefs.SetString("OPENINGBOXSTARTTIME", openingBoxStartTime.ToString());
		PlayerPrefs.SetInt("CURRENTTREASUREBOXGRADE", currentTreasureBoxGrade);
		string prefs_name = string.Empty;
		for(int i=0;i<Length;i++){
			prefs_name = "M_TREASUREBOXGRADES" + i;
			PlayerPrefs.SetInt(prefs_name, m_treasureBoxGrades[i]);
		}
	}
	

	#region 事件设置
	//增加监听ChangeTreasureBoxNum
	public static void RegisterChangeTreasureBoxNumListener(Action listener)
	{
		// The += and -= operators combine delegates, so removing a listener requires the same
		// delegate instance that was added.
		ChangeTreasureBoxNum += listener;
	}
	//移除监听ChangeTreasureBoxNum
	public static void UnRegisterChangeTreasureBoxNumListener(Action listener)
	{
		ChangeTreasureBoxNum -= listener;
	}
	//增加监听OnGetTreasureBox
	public static void RegisterOnGetTreasureBoxListener(VoidDelegateGrade listener)
	{
		OnGetTreasureBox += listener;
	}
	//移除监听OnGetTreasureBox
	public static void UnRegisterOnGetTreasureBoxListener(VoidDelegateGrade listener)
	{
		OnGetTreasureBox -= listener;
	}
	//增加监听BoxOpen
	public static void RegisterOnOpenTreasureBoxListener(GradeDelegate listener)
	{
		OnOpenTreasureBox += listener;
	}
	//移除监听BoxOpen
	public static void UnRegisterOnOpenTreasureBoxListener(GradeDelegate listener)
	{
		OnOpenTreasureBox -= listener;
	}
	#endregion
}
