/*
 * Scene-wide singleton that opens game screens by activating preassigned objects through
 * SpecialEffectControl.SetActive. When the Main scene starts it opens the screen chosen by
 * uiControlLoadType. It routes the Escape key to the handler on top of a stack: screens push a
 * handler when they open and pop it when they close, and the new top becomes live after 0.3 s. A
 * second stack stores popover objects for later retrieval.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIControl : Singleton<UIControl>
{
	// 游戏即将加载的界面，这和执行顺序有关,所以要在UIControl Start()之前赋值，也就是Awake() onLevelWasLoaded()中执行赋值
	public enum UIControlLoadType
	{
		Main = 1,
		CarShow,
	}
	/// <summary>
	/// Being static, the value survives scene loads. Start reads it only once, so it must be set
	/// before Start runs.
	/// </summary>
	public static UIControlLoadType uiControlLoadType = UIControlLoadType.Main;

	// 界面资源链接
	public GameObject uiPlay;

	public GameObject uiPause;

	public GameObject uiMap;
			
	// 小游戏交互界面
	public GameObject uiSmallGameDecision;

	// 小游戏开始界面
	public GameObject uiSmallGameStart;

	// 小游戏结算界面
	public GameObject uiSmallGameFinish;


	// 每日奖励界面
	public GameObject uiDailyGift;

	// 评价界面
	public GameObject uiRating;


	public GameObject uiTreasureBox;

	public GameObject uiTreasureBoxOpen;

	// 商店界面
	public GameObject uiShop;

	// 限时促销界面
	public GameObject uiFlashSale;

	// 主界面
	public GameObject uiMain;

	public GameObject uiCarShow;

	// 进化界面
	public GameObject uiCarUpgrade;
		
	// 成就界面
	public GameObject uiAchievement;

	// 下一关道路选择界面
	public GameObject uiStartGame;

	// 车辆外形界面
	public GameObject uiLookCar;

	public GameObject uiColorUnlock;

	// 退出游戏界面
	public GameObject uiExit;

	// 设置退出响应
	private System.Action OnClickEscape;

	// 保存退出响应
	private Stack<System.Action> stack_OnClickEscape = new Stack<System.Action>();

	// Storage popover
	private Stack<GameObject> stack_StoragePopover = new Stack<GameObject>();

	// Use this for initialization
	void Start () 
	{
		// In scenes other than Main, no screen is opened here.
		if (Application.loadedLevelName == "Main")
		{
			switch (uiControlLoadType)
			{
				case UIControlLoadType.Main : createMain(); 		break;
				case UIControlLoadType.CarShow: createCarShow();	break;
				default:	
					Debug.Log("UIControl Start 有毒 !!!");
					break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKeyDown is true only on the frame the key goes down, so the handler runs once a press.
		if (Input.GetKeyDown(KeyCode.Escape) && null != OnClickEscape)
		{						
			OnClickEscape();
		}
	}

	// 当 pop窗口弹出后不能再触发响应窗口时，使用此方法
	private void SetOnClickEscape()
	{
		// Peek, not Pop: the handler stays on the stack. With an empty stack OnClickEscape stays
		// null, and Escape does nothing.
		if (stack_OnClickEscape.Count > 0)
		{
			OnClickEscape = stack_OnClickEscape.Peek();
		}
	}

	/// <summary>
	/// During the 0.3 s delay Escape is ignored, so a held key that opened this screen does not
	/// reach the new handler at once. Invoke looks the method up by its name string, so renaming
	/// SetOnClickEscape needs the string changed too.
	/// </summary>
	public void RegisterOnEscListener(System.Action listener)
	{
		stack_OnClickEscape.Push(listener);
		
		OnClickEscape = null;
		Invoke("SetOnClickEscape", 0.3f);
	}

	public void UnRegisterOnEscListener(System.Action listener)
	{
		// This removes the top handler whatever listener is passed, so calls must mirror the order
		// of RegisterOnEscListener. Stack.Pop on an empty stack throws InvalidOperationException.
		stack_OnClickEscape.Pop();
		
		OnClickEscape = null;
		Invoke("SetOnClickEscape", 0.3f);
	}

	// 记录弹出窗口
	public void PushStoragePopover(GameObject gameObject)
	{
		stack_StoragePopover.Push(gameObject);
	}

	public GameObject PopStoragePopover()
	{
		// Returns null on an empty stack instead of throwing.
		if (stack_StoragePopover.Count >= 1)
		{
			return stack_StoragePopover.Pop();
		}
		
		return null;
	}

	public void createPlay()
	{		
		SpecialEffectControl.SetActive(uiPlay, true);
	}
	
	public void createMain()
	{				
		SpecialEffectControl.SetActive(uiMain, true);
	}	
	
	public void createSmallGameDecision()
	{		
		SpecialEffectControl.SetActive(uiSmallGameDecision, true);
	}
	
	public void createSmallGameStart()
	{	
		SpecialEffectControl.SetActive(uiSmallGameStart, true);	
	}	
	
	public void createSmallGameFinish()
	{		
		SpecialEffectControl.SetActive(uiSmallGameFinish, true);
	}

	public void createTreasureBox()
	{
		SpecialEffectControl.SetActive(uiTreasureBox, true);
	}

	public void createTreasureBoxOpen()
	{
		SpecialEffectControl.SetActive(uiTreasureBoxOpen, true);
	}
	
	public void createDailyGift()
	{		
		SpecialEffectControl.SetActive(uiDailyGift, true);
	}

	public void createRating()
	{
		SpecialEffectControl.SetActive(uiRating, true);
	}
	
	public void createShop()
	{		
		SpecialEffectControl.SetActive(uiShop.gameObject, true);	
	}

	public void createFlashSale()
	{		
		SpecialEffectControl.SetActive(uiFlashSale, true);
	}

	public void createCarShow()
	{		
		SpecialEffectControl.SetActive(uiCarShow, true);
	}
	
	public void createCarUpgrade()
	{
		SpecialEffectControl.SetActive(uiCarUpgrade, true);	
	}

	public void createAchievement()
	{		
		SpecialEffectControl.SetActive(uiAchievement.gameObject, true);		
	}

	public void createStartGame()
	{
		SpecialEffectControl.SetActive(uiStartGame, true);
	}
	
	public void createPause()
	{
		SpecialEffectControl.SetActive(uiPause, true);	
	}

	public void createMap()
	{
		SpecialEffectControl.SetActive(uiMap, true);
	}
	
	public void createLookCar()
	{
		SpecialEffectControl.SetActive(uiLookCar, true);	
	}

	public void createColorUnlock()
	{
		// Unity's object-to-bool test skips this when the field is unassigned or the object has
		// been destroyed.
		if (uiColorUnlock)
		{
			SpecialEffectControl.SetActive(uiColorUnlock.gameObject, true);
		}
	}
		
	public void createExit()
	{
		Debug.Log("UIControl createExit");
		SpecialEffectControl.SetActive(uiExit.gameObject, true);
	}
}
