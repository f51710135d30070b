/*
 * The sounds PlaySoundControl plays: UI_ sounds through Play, Scene_ sounds at a position through
 * PlayScene.
 */

/// <summary>
/// 音效类型
/// </summary>
public enum SoundType
{
	UI_Button,
	UI_Back,
	UI_Purchase,
	UI_Tag,
	UI_CarSystemOff_On,
	UI_Repair,
	UI_RewardPop,
	UI_DrawTurn,
	UI_Fail,
	UI_Success,
	UI_CheckPoint,
	UI_GetItem,
	UI_IntoSea,
	UI_Seagull,
	UI_SteamWhistle_01,
	UI_SteamWhistle_02,

	Scene_Spray,
}
