// The game's start: does the engine's part and no more. It creates the launch objects with the
// game's real components, then runs the frame loop for a bounded time, so the game's own log lines
// show what started. Saved preferences stay between runs, as on a device.
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int seconds = args.Length > 0 ? int.Parse(args[0]) : 3;
        Application.Levels.AddRange(new[] { SceneLoadingManage.Loading, SceneLoadingManage.Main, SceneLoadingManage.City, SceneLoadingManage.Seaport, SceneLoadingManage.Mountain });

        new GameObject("Platform").AddComponent<Platform>();
        new GameObject("GameDataSetting").AddComponent<GameDataSetting>();
        new GameObject("PlayMusicControl").AddComponent<PlayMusicControl>();
        new GameObject("PlaySoundControl").AddComponent<PlaySoundControl>();
        new GameObject("FlurryControl").AddComponent<FlurryControl>();

        Host.Step(seconds * 30, 1f / 30f);

        Debug.Log("Start: ran " + Time.frameCount + " frames; gold " + PlayerPossessData.GetMoneyNum(MoneyType.Gold)
            + ", diamonds " + PlayerPossessData.GetMoneyNum(MoneyType.Diamond) + ", car " + GameData.GetPlayerCarID()
            + ", garage " + GarageManage.GetCurrentSceneName());
    }
}
