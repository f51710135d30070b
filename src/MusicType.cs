/*
 * The background music PlayMusicControl plays: one for the menus, one for driving.
 */

/// <summary>
/// 音乐类型
/// </summary>
public enum MusicType
{
	MusicUI,
	MusicScene,
}
