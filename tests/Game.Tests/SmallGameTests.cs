// Small games and the start screen: choosing a mode on UIStartGame loads the garage's scene.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SmallGameTests : GameTest
    {
        private static UIButton Button(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<UIButton>();
        }

        [Fact]
        public void StartGameChoosesTheModeAndLoadsTheGaragesScene()
        {
            Boot();
            var screen = new GameObject("UIStartGame");
            screen.SetActive(false);
            var start = screen.AddComponent<UIStartGame>();
            start.btnDriveTraffic = Button("Traffic", screen);
            start.btnDriveFree = Button("Free", screen);
            start.btnExit = Button("Exit", screen);
            start.other = new GameObject("Other");
            start.other.SetActive(false);

            SpecialEffectControl.SetActive(screen, true);
            Host.Step(10);
            Assert.True(start.other.activeSelf);
            UICamera.Click(start.btnExit.gameObject);
            Host.Step(10);
            Assert.False(screen.activeSelf);
            Assert.False(start.other.activeSelf);
            Assert.Equal(string.Empty, Application.loadedLevelName);

            SpecialEffectControl.SetActive(screen, true);
            Host.Step(10);
            UICamera.Click(start.btnDriveFree.gameObject);
            Host.Step(10);
            Assert.Equal(SceneAIType.FreeMode, GlobalData.CurrentSceneAIType);
            Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
        }
    }
}
