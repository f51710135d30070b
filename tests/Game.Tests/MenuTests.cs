// Menus: screens and the back key through UIControl, settings, the shop, loading and scene
// switching, ads and analytics through Platform.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>Runs an action and returns what the game printed meanwhile.</summary>
        private static string Printed(Action action)
        {
            TextWriter before = Console.Out;
            var text = new StringWriter();
            Console.SetOut(text);
            try { action(); }
            finally { Console.SetOut(before); }
            return text.ToString();
        }

        private static T Widget<T>(string name) where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        /// <summary>The loading scene as its objects stand: the loading screen and the fake-loading hider.</summary>
        private static UILoading[] BuildLoadingScene()
        {
            var built = new UILoading[1];
            Host.SceneBuilders[SceneLoadingManage.Loading] = () =>
            {
                var go = new GameObject("UILoading");
                built[0] = go.AddComponent<UILoading>();
                built[0].loadingSprite = Widget<UISprite>("Bar");
                built[0].loadingInfo = Widget<UILabel>("Percent");
                built[0].loadingText = Widget<UILabel>("Dots");
                go.AddComponent<HideFakeLoading>();
            };
            return built;
        }

        [Fact]
        public void LoadingEnterFillsBarThenOpensScene()
        {
            new GameObject("Platform").AddComponent<Platform>();
            HideFakeLoading.IsHideFakeLoading = false;
            UILoading[] loading = BuildLoadingScene();

            string log = Printed(() =>
            {
                UILoading.LoadScene(SceneLoadingManage.City);
                Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
                Host.Step(6);
            });

            Assert.InRange(loading[0].loadingSprite.fillAmount, 0.05f, 0.95f);
            Assert.Equal((int)(loading[0].loadingSprite.fillAmount * 100) + "%", loading[0].loadingInfo.text);
            Assert.Contains("internalHideFakeLoading", log);
            Assert.True(HideFakeLoading.IsHideFakeLoading);

            Host.Step(20);
            Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
            Host.Step(200);
            Assert.Equal(SceneLoadingManage.City, Application.loadedLevelName);
            Assert.Equal("100%", loading[0].loadingInfo.text);
        }

        [Fact]
        public void LoadingSwitchShowsOnlyDots()
        {
            UILoading[] loading = BuildLoadingScene();

            UILoading.LoadScene(SceneLoadingManage.Seaport, UILoading.LoadingType.Switch);
            Host.Step(2, 0.1f);

            Assert.False(loading[0].loadingSprite.gameObject.activeSelf);
            Assert.False(loading[0].loadingInfo.gameObject.activeSelf);
            Assert.Equal("Loading . .", loading[0].loadingText.text);
            Host.Step(200);
            Assert.Equal(SceneLoadingManage.Seaport, Application.loadedLevelName);
        }
    }
}
