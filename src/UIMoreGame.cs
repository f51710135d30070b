/*
 * Button that opens the platform's more-games page, clears the stored more-game flag and fires a
 * static click callback. Its sign sprite is active only while the network is reachable and that
 * flag is set.
 */
using UnityEngine;

public class UIMoreGame : MonoBehaviour
{
	public UISprite sgin;
	
	static System.Action OnMoreGameClick;
	
	void OnClick()
	{
		Platform.ShowMoreGames();
		
		GameData.SetMoreGameState(false);
		
		if(OnMoreGameClick != null)
		{
			OnMoreGameClick();
		}
		
		// Refreshed after the flag is cleared, so the sign switches off right after the click.
		SetInfo();
	}
	
	void OnEnable()
	{
		SetInfo();
	}
	
	void SetInfo()
	{
		if(null != sgin)
		{
			NGUITools.SetActive(sgin.gameObject,Platform.CheckNetworkAccess() && GameData.GetMoreGameState());
		}
	}

	public static void RegisterOnMoreGameClickAction(System.Action action)
	{
		OnMoreGameClick += action;
	}
	
	public static void UnRegisterOnMoreGameClickAction(System.Action action)
	{
		OnMoreGameClick -= action;
	}
}
