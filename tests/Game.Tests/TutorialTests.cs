// The tutorial: steps made by TutorialUIControl and TutorialScenelControl lead one to the next,
// report their Flurry numbers, save the finished operation tutorial, and do not start again.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test drives the game frame by frame with Host.Step and reads the tutorial's progress
    /// from the live scene objects and from TutorialManage's saved state.
    /// </summary>
    public class TutorialTests : GameTest
    {
        /// <summary>
        /// Loads a component of type T from Resources under "Tutorial/" plus name. A missing asset
        /// gives null, so the caller's first field assignment throws instead of the test going on
        /// with no step.
        /// </summary>
        private static T Prefab<T>(string name) where T : Component
        {
            return (T)Resources.Load("Tutorial/" + name, typeof(T));
        }

        /// <summary>
        /// Loads "Hint" plus id and wires it into the chain. A -1 next id means no follow-on of
        /// that kind, and flurry is the number this step reports to the completion listeners.
        /// </summary>
        private static UITutorial_HintAppear Hint(int id, int nextUI, int nextScene, int flurry)
        {
            var hint = Prefab<UITutorial_HintAppear>("Hint" + id);
            hint.uiTutorialID = id;
            hint.nextUITurorialID = nextUI;
            hint.nextSceneTurorialID = nextScene;
            hint.uiTutorialFlurryID = flurry;
            // The first test expects each hint to be gone after Host.Step(40), so the hint's
            // lifetime is set short here.
            hint.AliveTime = 1f;
            return hint;
        }

        /// <summary>Builds a scene's tutorial controls: hint 1 -> scene step 5 -> hint 2 -> end.</summary>
        private static void BuildScene()
        {
            // The chain is hint 1 (reports 10), then scene step 5 (reports 11), then hint 2
            // (reports 12), then the end. That order is why the first test expects the list 10,
            // 11, 12.
            var ui = new GameObject("TutorialUI").AddComponent<TutorialUIControl>();
            ui.perfabTutorials.Add(Hint(1, -1, 5, 10));
            ui.perfabTutorials.Add(Hint(2, -1, -1, 12));
            // The purchase tutorial starts at hint 2 and the operation tutorial at hint 1. After a
            // restart with the operation tutorial done, hint 2 is therefore the first step shown.
            ui.purchaseTutorialID = 2;
            ui.operationTutorialID = 1;
            var scene = new GameObject("TutorialScene").AddComponent<TutorialScenelControl>();
            var step = Prefab<SceneTutorial>("Scene5");
            step.sceneTutorialID = 5;
            // The scene step hands control back to the UI control, so finishing it brings up hint
            // 2.
            step.nextUITurorialID = 2;
            step.sceneTutorialFlurryID = 11;
            scene.perfabTutorials.Add(step);
        }

        /// <summary>
        /// Reloads the City scene, which the registered builder fills with fresh controls.
        /// TutorialManage.Init follows PlayerPrefs.Reload so it starts from the reloaded prefs, and
        /// the two steps let the new controls show their first step.
        /// </summary>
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
            // One listener is registered on both controls so the list records completions across
            // UI and scene steps in the order they happen.
            VelteVia.IntDelegate listener = reported.Add;
            TutorialUIControl.RegisterOnCompleteTutorialListener(listener);
            TutorialScenelControl.RegisterOnCompleteTutorialListener(listener);
            BuildScene();

            Host.Step(2);
            Assert.Equal(1, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            // Once hint 1 ends, the chain moves to scene step 5. The operation state still reads
            // true because the tutorial has not finished.
            Host.Step(40);
            SceneTutorial sceneStep = Object.FindObjectOfType<SceneTutorial>();
            Assert.Null(Object.FindObjectOfType<UITutorial>());
            Assert.True(TutorialManage.GetTutorialOperationState());

            // Recycling the scene step through its own control ends it, which starts hint 2
            // through the step's nextUITurorialID.
            sceneStep.thisControl.Recycle(sceneStep);
            Host.Step(2);
            Assert.Equal(2, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            Host.Step(40);
            Assert.Null(Object.FindObjectOfType<UITutorial>());
            Assert.Equal(new[] { 10, 11, 12 }, reported);
            // The operation state turns false only after the last step in the chain ends.
            Assert.False(TutorialManage.GetTutorialOperationState());
            // The listener is unregistered before the restarts, so later completions no longer
            // reach this test's list.
            TutorialUIControl.UnRegisterOnCompleteTutorialListener(listener);
            TutorialScenelControl.UnRegisterOnCompleteTutorialListener(listener);

            // After a restart the operation tutorial stays done; the purchase tutorial starts instead.
            Host.SceneBuilders["City"] = BuildScene;
            Restart();
            // The scene step is not shown again, which means the finished operation tutorial did
            // not restart.
            Assert.Null(Object.FindObjectOfType<SceneTutorial>());
            Assert.Equal(2, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            // With the purchase tutorial also recorded, the next restart shows no tutorial step at
            // all.
            TutorialManage.RecordTutorialPurchaseState();
            Restart();
            Assert.Null(Object.FindObjectOfType<UITutorial>());
        }

        /// <summary>
        /// Loads the prefab named after the step's own type, sets its id and next UI step, and adds
        /// it to the control. The step is returned so the caller can set more fields, such as
        /// hintAppearType.
        /// </summary>
        private static T Step<T>(TutorialUIControl ui, int id, int nextUI) where T : UITutorial
        {
            T step = Prefab<T>(typeof(T).Name);
            step.uiTutorialID = id;
            step.nextUITurorialID = nextUI;
            ui.perfabTutorials.Add(step);
            return step;
        }

        [Fact]
        public void TheCityTutorialRunsFromTheCrashThroughTheDrivingButtons()
        {
            Boot();
            PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerButton);
            CarControl car = DriveRig.NewCar();
            new GameObject("UIEffect").AddComponent<UIEffect>();
            var ui = new GameObject("TutorialUI").AddComponent<TutorialUIControl>();
            // The UI chain runs 1 to 2 to 3 to 4 and then ends. It starts after crash scene step
            // 7, because scene step 7's nextUITurorialID is 1 and the scene control's
            // operationTutorialID is 7.
            Step<UITutorial_Forward>(ui, 1, 2);
            Step<UITutorial_Right>(ui, 2, 3);
            Step<UITutorial_Repair>(ui, 3, 4);
            Step<UITutorial_Trailer>(ui, 4, -1);
            var scene = new GameObject("TutorialScene").AddComponent<TutorialScenelControl>();
            var crash = Prefab<SceneTutorial_AICar>("AICar");
            crash.sceneTutorialID = 7;
            crash.nextUITurorialID = 1;
            // The car starts at x = 10 and ends at x = 30, and the watch camera sits 20 units up.
            crash.cameraPosition = DriveRig.Child(scene.gameObject, "Camera", new Vector3(0f, 20f, 0f));
            crash.carFromPosition = DriveRig.Child(scene.gameObject, "From", new Vector3(10f, 0f, 0f));
            crash.carToPosition = DriveRig.Child(scene.gameObject, "To", new Vector3(30f, 0f, 0f));
            scene.perfabTutorials.Add(crash);
            scene.operationTutorialID = 7;
            DriveRig.StartDrive();
            UIPlay play = UIPlay.Instance;
            car.GetComponent<CarArrow>().SetTargetPosition(new Vector3(0f, 0f, 500f));

            // The opening scene: the play screen hides and the car waits at its start for an AI car.
            Host.Step(20);
            Assert.False(play.gameObject.activeSelf);
            Assert.True(CamCarControl.Instance.m_camWatchScene.enabled);
            Assert.Equal(crash.carFromPosition.position, car.transform.position);
            Assert.NotNull(car.GetComponent<TutorialPlayerCar>());
            var wall = new GameObject("Wall").AddComponent<BoxCollider>();
            // A collision with a collider outside the AICar layer leaves the crash step running.
            Host.Send(car.gameObject, "OnCollisionEnter", new Collision { collider = wall });
            Assert.NotNull(Object.FindObjectOfType<SceneTutorial_AICar>());
            // The layer is set in the initializer before the collider is added, so the second
            // collision comes from the AICar layer and ends the crash step.
            var aiCar = new GameObject("AICar") { layer = LayerManage.AICar }.AddComponent<BoxCollider>();
            Host.Send(car.gameObject, "OnCollisionEnter", new Collision { collider = aiCar });
            Host.Step(10);
            Assert.Null(Object.FindObjectOfType<SceneTutorial_AICar>());
            Assert.Null(car.GetComponent<TutorialPlayerCar>());
            Assert.True(play.gameObject.activeSelf);
            // Ending the scene step removes TutorialPlayerCar, shows the play screen again and
            // moves the car to carToPosition.
            Assert.Equal(crash.carToPosition.position, car.transform.position);

            // Then each driving button in turn.
            Assert.Equal(1, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            // A press followed by a release completes the forward step and advances to step 2.
            UICamera.Press(play.btnMoveForward.gameObject, true);
            UICamera.Press(play.btnMoveForward.gameObject, false);
            Host.Step(2);
            Assert.Equal(2, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            UICamera.Press(play.uiPlaySteer.btnRight.gameObject, true);
            UICamera.Press(play.uiPlaySteer.btnRight.gameObject, false);
            Host.Step(2);
            UICamera.Click(play.btnRepair.gameObject);
            Host.Step(2);
            Assert.Equal(4, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            // The operation state still reads true while step 4, the last one, is waiting.
            Assert.True(TutorialManage.GetTutorialOperationState());
            UICamera.Click(play.btnTrailer.gameObject);
            Host.Step(2);
            Assert.Null(Object.FindObjectOfType<UITutorial>());
            Assert.False(TutorialManage.GetTutorialOperationState());
            // The saved key must hold 0. The default of 1 makes the assertion fail if the key was
            // never written.
            Assert.Equal(0, PlayerPrefs.GetInt("TUTORIALOPERATIONSTATE", 1));
        }

        [Fact]
        public void ThePurchaseTutorialWaitsUntilTheSecondCarIsAffordable()
        {
            Boot();
            // The operation tutorial is marked done first, so only the purchase tutorial is left
            // to run.
            TutorialManage.RecordTutorialOperationState();
            var ui = new GameObject("TutorialUI").AddComponent<TutorialUIControl>();
            Step<UITutorial_PurchaseCarDetect>(ui, 19, 20);
            Step<UITutorial_HintAppear>(ui, 20, -1).hintAppearType = UITutorial_HintAppear.HintAppearType.Trigger;
            ui.purchaseTutorialID = 19;
            int price = WelveVo.Table_Car.PurchasePriceMoneyNum(2);
            // Gold is zeroed by subtracting the current amount, then set to one coin below the
            // price. For example, a price of 500 leaves 499.
            PlayerPossessData.ReduceMoneyNum(MoneyType.Gold, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            PlayerPossessData.AddMoneyNum(MoneyType.Gold, price - 1);
            // Car points stay below the requirement, so only gold can make the second car
            // affordable.
            Assert.True(PlayerPossessData.GetCarTypePoints(2) < WelveVo.Table_Car.PurchasePriceCarPoint(2));

            // One coin short: the step keeps waiting.
            Host.Step(2);
            Assert.Equal(19, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            PlayerPossessData.AddMoneyNum(MoneyType.Gold, 1);
            Host.Step(2);
            // The single extra coin makes the car affordable, and the detect step hands on to step
            // 20.
            Assert.Equal(20, Object.FindObjectOfType<UITutorial>().uiTutorialID);
            Assert.False(TutorialManage.GetTutorialPurchaseState());
        }

        [Fact]
        public void ExitingTheChestScreenLeadsToTheNextStepAfterAMoment()
        {
            Boot();
            // Builds a UI control with a chest screen and opens a chest, so the exit button is
            // live before step 30 starts.
            var control = TreasureBoxTests.Make<UIControl>("UIControl");
            UITreasureBox box = TreasureBoxTests.ChestScreen(control);
            control.createTreasureBox();
            var ui = new GameObject("TutorialUI").AddComponent<TutorialUIControl>();
            Step<UITutorial_ExitTreasureBox>(ui, 30, 31);
            Step<UITutorial_HintAppear>(ui, 31, -1).hintAppearType = UITutorial_HintAppear.HintAppearType.Trigger;
            ui.operationTutorialID = 30;
            Host.Step(2);

            UICamera.Click(box.btnExit.gameObject);
            Host.Step(6);
            // Six steps after the exit no step is shown yet. Step 31 appears only after the next
            // six steps.
            Assert.Null(Object.FindObjectOfType<UITutorial>());
            Host.Step(6);
            Assert.Equal(31, Object.FindObjectOfType<UITutorial>().uiTutorialID);
        }
    }
}
