// The tutorial: steps made by TutorialUIControl and TutorialScenelControl lead one to the next,
// report their Flurry numbers, save the finished operation tutorial, and do not start again.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : GameTest
    {
        private static T Prefab<T>(string name) where T : Component
        {
            return (T)Resources.Load("Tutorial/" + name, typeof(T));
        }

        private static UITutorial_HintAppear Hint(int id, int nextUI, int nextScene, int flurry)
        {
            var hint = Prefab<UITutorial_HintAppear>("Hint" + id);
            hint.uiTutorialID = id;
            hint.nextUITurorialID = nextUI;
            hint.nextSceneTurorialID = nextScene;
            hint.uiTutorialFlurryID = flurry;
            hint.AliveTime = 1f;
            return hint;
        }

        /// <summary>Builds a scene's tutorial controls: hint 1 -> scene step 5 -> hint 2 -> end.</summary>
        private static void BuildScene()
        {
            var ui = new GameObject("TutorialUI").AddComponent<TutorialUIControl>();
            ui.perfabTutorials.Add(Hint(1, -1, 5, 10));
            ui.perfabTutorials.Add(Hint(2, -1, -1, 12));
            ui.purchaseTutorialID = 2;
            ui.operationTutorialID = 1;
            var scene = new GameObject("TutorialScene").AddComponent<TutorialScenelControl>();
            var step = Prefab<SceneTutorial>("Scene5");
            step.sceneTutorialID = 5;
            step.nextUITurorialID = 2;
            step.sceneTutorialFlurryID = 11;
            scene.perfabTutorials.Add(step);
        }

        private static void Restart()
        {
            Host.LoadScene("City");
            PlayerPrefs.Reload();
            TutorialManage.Init();
            Host.Step(2);
        }

        [Fact]
        public void StepsLeadToTheNextAndAFinishedTutorialDoesNotStartAgain()
        {
            Boot();
            var reported = new List<int>();
            VelteVia.IntDelegate listener = reported.Add;
            TutorialUIControl.RegisterOnCompleteTutorialListener(listener);
            TutorialScenelControl.RegisterOnCompleteTutorialListener(listener);
            BuildScene();

            Host.Step(2);
            Assert.Equal(1, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            Host.Step(40);
            SceneTutorial sceneStep = Object.FindObjectOfType<SceneTutorial>();
            Assert.Null(Object.FindObjectOfType<UITutorial>());
            Assert.True(TutorialManage.GetTutorialOperationState());

            sceneStep.thisControl.Recycle(sceneStep);
            Host.Step(2);
            Assert.Equal(2, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            Host.Step(40);
            Assert.Null(Object.FindObjectOfType<UITutorial>());
            Assert.Equal(new[] { 10, 11, 12 }, reported);
            Assert.False(TutorialManage.GetTutorialOperationState());
            TutorialUIControl.UnRegisterOnCompleteTutorialListener(listener);
            TutorialScenelControl.UnRegisterOnCompleteTutorialListener(listener);

            // After a restart the operation tutorial stays done; the purchase tutorial starts instead.
            Host.SceneBuilders["City"] = BuildScene;
            Restart();
            Assert.Null(Object.FindObjectOfType<SceneTutorial>());
            Assert.Equal(2, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            TutorialManage.RecordTutorialPurchaseState();
            Restart();
            Assert.Null(Object.FindObjectOfType<UITutorial>());
        }
    }
}
