// Small games: entering one from its entrance in the city, its rules, the trial run, destruction
// and safe driving, their finish and reward; and the start screen that picks the drive's mode.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The city's small games as the play scene holds them, on top of the driving rig.</summary>
    public static class SmallGameRig
    {
        /// <summary>
        /// Layer index looked up by name; Collider puts a car on it, and the trial test shows that
        /// a car on the AICar layer does not open an entrance.
        /// </summary>
        public static readonly int PlayerCar = LayerMask.NameToLayer("PlayerCar");

        /// <summary>
        /// Makes a named child through DriveRig.Child and sets it on or off before adding the
        /// component. A component added to an inactive object has Awake deferred until that object
        /// is turned on. Screens built with active false can therefore have every field wired
        /// before they first wake. If the child already carries T, that component is reused instead
        /// of a second one being added.
        /// </summary>
        static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
        {
            Transform t = DriveRig.Child(parent, name, Vector3.zero);
            t.gameObject.SetActive(active);
            return t.gameObject.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Every button the rig builds is a UIButton with a UISprite on the same object.
        /// </summary>
        static UIButton Button(GameObject parent, string name)
        {
            UIButton button = Add<UIButton>(parent, name);
            button.gameObject.AddComponent<UISprite>();
            return button;
        }

        /// <summary>A part of an entity prefab: made off, put under the prefab, then turned on.</summary>
        public static T Part<T>(Component prefab, string name) where T : Component
        {
            var go = new GameObject(name);
            // The object starts inactive, so the added component's Awake waits until the part is
            // under the prefab; worldPositionStays is false, so the part keeps its local placement
            // under the prefab.
            go.SetActive(false);
            go.transform.SetParent(prefab.transform, false);
            T part = go.AddComponent<T>();
            go.SetActive(true);
            return part;
        }

        /// <summary>
        /// Returns the collider that trigger messages pass as the other object. Putting the car on
        /// the PlayerCar layer is what lets the receivers treat it as the player's car. An existing
        /// BoxCollider is reused.
        /// </summary>
        public static Collider Collider(GameObject car)
        {
            car.layer = PlayerCar;
            return car.GetComponent<BoxCollider>() ?? car.AddComponent<BoxCollider>();
        }

        /// <summary>A fresh prefab: the last test's parts of a cached one went with its scene.</summary>
        static T Fresh<T>(string path) where T : Component
        {
            // The first Load only supplies an object to destroy; the second Load's result is the
            // one the caller dresses with parts.
            Object.DestroyImmediate(((T)Resources.Load(path, typeof(T))).gameObject);
            return (T)Resources.Load(path, typeof(T));
        }

        /// <summary>
        /// Builds one game under the control object, named after its type, with the rules the tests
        /// depend on. The reward is shown on the start screen and paid on success. A
        /// requirementCount of 2 sets how many boxes a destruction needs. Three hits end a safe
        /// driving. The start and return spots are placed at x 100 and x 90, with z set to the enum
        /// value times 50, so each game gets its own row.
        /// </summary>
        static T Individ<T>(GameObject control, SmallGameType type, SmallGameEntity prefab, int reward) where T : SmallGameIndivid
        {
            T individ = Add<T>(control, type.ToString());
            individ.smallGameInfoStruct = new SmallGameInfoStruct
            {
                smallGameName = type.ToString(),
                smallGameType = type,
                rewardGoldNum = reward,
                limitTime = 1f,
                requirementCount = 2,
                SafeDrivingMaxToHitTimes = 3,
                tranSmallCarPosition = DriveRig.Child(individ.gameObject, "Start", new Vector3(100f, 0f, (int)type * 50f)),
                tranCurrentCarPosition = DriveRig.Child(individ.gameObject, "Back", new Vector3(90f, 0f, (int)type * 50f)),
            };
            // The entrance gets a trigger box, so Enter's OnTriggerEnter message stands for the
            // car driving into it.
            individ.m_entrance = Add<SmallGameEntrance>(individ.gameObject, "Entrance");
            individ.m_entrance.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            individ.perfabEntity = prefab;
            return individ;
        }

        /// <summary>Starts a drive with the small-game screens and a trial, a destruction and a safe driving.</summary>
        public static GameControl Build()
        {
            // The small-game car prefab is dressed before the drive starts, so the game can spawn
            // its smallGameCar from a complete prefab. The level type is set to Normal, which is
            // the state the trial test expects to be restored after a game.
            DriveRig.DressCar(Fresh<CarControl>(ResourcesManage.path_PerfabSmallGameCar).gameObject);
            GlobalData.SetGameLevelType(GameLevelType.Normal);
            TutorialManage.RecordTutorialOperationState();
            Collider(DriveRig.NewCar().gameObject);
            new GameObject("UIEffect").AddComponent<UIEffect>();
            new GameObject("TreasureBoxControl").AddComponent<TreasureBoxControl>().enabled = false;
            // UIPlay.Instance is read only after StartDrive, because it is expected to exist once
            // the drive has started.
            GameControl game = DriveRig.StartDrive();
            UIPlay play = UIPlay.Instance;
            GameObject root = play.m_uiControl.gameObject;

            // Each in-play overlay is created inactive and given its labels and its m_uiPlay
            // back-reference before anything turns it on.
            play.uiPlaySmallGame = Add<UIPlaySmallGame>(play.gameObject, "SmallGame", false);
            play.uiPlaySmallGame.normal = DriveRig.Child(play.uiPlaySmallGame.gameObject, "Normal", Vector3.zero).gameObject;
            play.uiPlaySmallGame.btnStart = Button(play.uiPlaySmallGame.gameObject, "Start");
            play.uiPlaySmallGame.labTitle = Add<UILabel>(play.uiPlaySmallGame.gameObject, "Title");
            play.uiPlaySmallGame.m_uiPlay = play;
            play.uiPlayTrial = Add<UIPlayTrial>(play.gameObject, "Trial", false);
            play.uiPlayTrial.lab_time = Add<UILabel>(play.uiPlayTrial.gameObject, "Time");
            play.uiPlayTrial.m_uiPlay = play;
            play.uiPlayDestruction = Add<UIPlayDestruction>(play.gameObject, "Destruction", false);
            play.uiPlayDestruction.labTime = Add<UILabel>(play.uiPlayDestruction.gameObject, "Time");
            play.uiPlayDestruction.labTotal = Add<UILabel>(play.uiPlayDestruction.gameObject, "Total");
            play.uiPlayDestruction.m_uiPlay = play;
            play.uiPlaySafeDriving = Add<UIPlaySafeDriving>(play.gameObject, "SafeDriving", false);
            play.uiPlaySafeDriving.labTime = Add<UILabel>(play.uiPlaySafeDriving.gameObject, "Time");
            play.uiPlaySafeDriving.labRemain = Add<UILabel>(play.uiPlaySafeDriving.gameObject, "Remain");
            play.uiPlaySafeDriving.labRemainToHit = Add<UILabel>(play.uiPlaySafeDriving.gameObject, "RemainToHit");
            play.uiPlaySafeDriving.m_uiPlay = play;

            // Start, decision and finish screens go under the UI control's object. They are
            // registered in its uiSmallGame fields below so the game flow can show them.
            UISmallGameStart start = Add<UISmallGameStart>(root, "SmallGameStart", false);
            start.btnBack = Button(start.gameObject, "Back");
            start.btnStart = Button(start.gameObject, "Start");
            start.labTitle = Add<UILabel>(start.gameObject, "Title");
            start.labScore = Add<UILabel>(start.gameObject, "Score");
            start.labRewardGoldNum = Add<UILabel>(start.gameObject, "Reward");
            start.sprTitleSign = Add<UISprite>(start.gameObject, "Sign");
            UISmallGameDecision decision = Add<UISmallGameDecision>(root, "SmallGameDecision", false);
            // Two distinct textures let the tests tell success from failure by reference: they
            // compare them with decisionShow.mainTexture using Assert.Same.
            decision.success = new Texture2D(4, 4);
            decision.failed = new Texture2D(4, 4);
            decision.decisionShow = Add<UITexture>(decision.gameObject, "Show");
            decision.btnScreen = Button(decision.gameObject, "Screen");
            decision.lab_Num = Add<SpecialEffectNumberAdd>(decision.gameObject, "Num");
            decision.lab_Num.gameObject.AddComponent<UILabel>();
            UISmallGameFinish finish = Add<UISmallGameFinish>(root, "SmallGameFinish", false);
            finish.btnBack = Button(finish.gameObject, "Back");
            finish.btnRestart = Button(finish.gameObject, "Restart");
            finish.labScore = Add<UILabel>(finish.gameObject, "Score");
            finish.labBestScore = Add<UILabel>(finish.gameObject, "Best");
            finish.labTitle = Add<UILabel>(finish.gameObject, "Title");
            finish.sprTitleSign = Add<UISprite>(finish.gameObject, "Sign");
            play.m_uiControl.uiSmallGameStart = start.gameObject;
            play.m_uiControl.uiSmallGameDecision = decision.gameObject;
            play.m_uiControl.uiSmallGameFinish = finish.gameObject;

            // The control object stays off while the three games are assembled. SmallGameControl
            // and the individs therefore wake together only when it is turned on, after every
            // prefab and entrance is in place.
            var control = new GameObject("SmallGameControl");
            control.SetActive(false);
            var trial = Fresh<EntityTrial>("SmallGames/Trial");
            trial.entityObject = Part<Transform>(trial, "Track").gameObject;
            trial.trialPlayerPathPionts = Part<TrialPlayerPathPionts>(trial, "Path");
            // Two checkpoints are placed at local z 20 and z 40 and tagged PlayerPathPoint. Each
            // position is recorded in world space after the local position is set. pathPointCount
            // is set to match the two entries in each list.
            for (int i = 0; i < 2; i++)
            {
                GameObject point = Part<BoxCollider>(trial.trialPlayerPathPionts, "Point_" + i).gameObject;
                point.tag = "PlayerPathPoint";
                point.transform.localPosition = new Vector3(0f, 0f, 20f * (i + 1));
                trial.trialPlayerPathPionts.list_Points.Add(point);
                trial.trialPlayerPathPionts.list_PointPositions.Add(point.transform.position);
                trial.trialPlayerPathPionts.list_EulerAngles.Add(Vector3.zero);
            }
            trial.trialPlayerPathPionts.pathPointCount = 2;
            // The finish and death triggers are put under the track object, where the trial test
            // later finds them with GetComponentInChildren on the entity.
            Part<FinishCheck>(trial.entityObject.GetComponent<Transform>(), "Finish");
            Part<TrialDeathCheck>(trial.entityObject.GetComponent<Transform>(), "Death");
            Individ<IndividTrial>(control, SmallGameType.Trial, trial, 500);

            var destruction = Fresh<EntityDestruction>("SmallGames/Destruction");
            destruction.entityObject = Part<Transform>(destruction, "Boxes").gameObject;
            destruction.entityObject.SetActive(false);
            destruction.m_destructionBoxs = Part<DestructionBoxs>(destruction.entityObject.transform, "Group");
            // Exactly three box triggers are created, which the destruction test counts.
            for (int i = 0; i < 3; i++)
                Part<DestructionBoxTrigger>(destruction.m_destructionBoxs, "Box_" + i);
            Individ<IndividDestruction>(control, SmallGameType.Destruction, destruction, 100);

            var safe = Fresh<EntitySafeDriving>("SmallGames/SafeDriving");
            // The traffic settings part starts empty; the ramming test fills its waypoints and car
            // count before entering the game.
            safe.aiSafeDriving = Part<AISafeDriving>(safe, "Traffic");
            Part<FinishCheck>(safe, "Finish");
            Individ<IndividSafeDriving>(control, SmallGameType.SafeDriving, safe, 300);

            control.AddComponent<SmallGameControl>();
            control.SetActive(true);
            // Two frames let the newly activated control and games run their startup.
            Host.Step(2);
            return game;
        }

        /// <summary>
        /// Build makes one game of each type, so this returns that one, or null if none of that
        /// type is active.
        /// </summary>
        public static T Game<T>() where T : SmallGameIndivid { return Object.FindObjectOfType<T>(); }

        /// <summary>Drives into a game's entrance, taps its start, reads its rules and starts it.</summary>
        public static UISmallGameStart Enter(SmallGameIndivid game)
        {
            // The entrance receives the player's current car as the other collider. After ten
            // frames the in-play start button is tapped. FindObjectOfType skips inactive objects,
            // so the result is null if the rules screen did not come up.
            Host.Send(game.m_entrance.gameObject, "OnTriggerEnter", Collider(GameControl.Instance.currentCarControl.gameObject));
            Host.Step(10);
            UICamera.Click(UIPlay.Instance.uiPlaySmallGame.btnStart.gameObject);
            Host.Step(10);
            return Object.FindObjectOfType<UISmallGameStart>();
        }

        public static void Start(UISmallGameStart start)
        {
            // Ten frames after tapping start, the game has begun, and its in-play overlay can be
            // checked.
            UICamera.Click(start.btnStart.gameObject);
            Host.Step(10);
        }

        public static void Send(Component target, string message)
        {
            // During a game the player drives smallGameCar, not the current car, so its collider
            // is the one passed to finish, death and box triggers.
            Host.Send(target.gameObject, message, Collider(GameControl.Instance.smallGameCar.gameObject));
        }
    }

    public class SmallGameTests : GameTest
    {
        /// <summary>
        /// A bare UIButton under the parent, with no sprite, which is enough for the start screen's
        /// three buttons.
        /// </summary>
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
            // The screen is built inactive so UIStartGame wakes only once all its buttons and the
            // other object are set.
            var screen = new GameObject("UIStartGame");
            screen.SetActive(false);
            var start = screen.AddComponent<UIStartGame>();
            start.btnDriveTraffic = Button("Traffic", screen);
            start.btnDriveFree = Button("Free", screen);
            start.btnExit = Button("Exit", screen);
            start.other = new GameObject("Other");
            start.other.SetActive(false);

            // Showing the screen is expected to show other as well. Exit must hide both and load
            // no level, so the loaded level name stays empty.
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
            // Free driving records FreeMode as the scene's AI type and moves on to the loading
            // scene named by SceneLoadingManage.Loading.
            UICamera.Click(start.btnDriveFree.gameObject);
            Host.Step(10);
            Assert.Equal(SceneAIType.FreeMode, GlobalData.CurrentSceneAIType);
            Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
        }

        [Fact]
        public void TrialRunFromItsEntranceToTheRewardAndBackToFreeDriving()
        {
            Boot();
            GameControl game = SmallGameRig.Build();
            IndividTrial trial = SmallGameRig.Game<IndividTrial>();
            UIPlay play = UIPlay.Instance;
            // Gold is read before the run, so the reward is checked as a difference from it.
            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);

            // Only the player's car opens an entrance.
            var aiCar = new GameObject("AICar") { layer = LayerMask.NameToLayer("AICar") };
            Host.Send(trial.m_entrance.gameObject, "OnTriggerEnter", aiCar.AddComponent<BoxCollider>());
            Host.Step(10);
            Assert.False(play.uiPlaySmallGame.gameObject.activeSelf);

            // Entering must switch the level type to Trial and hide the current car. The
            // small-game car must stand at the game's start spot. The rules screen shows the time
            // sign, a dashed score because no best is saved, and the reward of 500. The entrance
            // turns off so it cannot fire again during the run.
            UISmallGameStart start = SmallGameRig.Enter(trial);
            Assert.Equal("Trial", play.uiPlaySmallGame.labTitle.text);
            Assert.Equal(GameLevelType.Trial, GlobalData.GetGameLevelType());
            Assert.False(game.currentCarControl.gameObject.activeSelf);
            Assert.Equal(trial.smallGameInfoStruct.tranSmallCarPosition.position, game.smallGameCar.transform.position);
            Assert.Equal("Game_time", start.sprTitleSign.spriteName);
            Assert.Equal("- : -- : ---", start.labScore.text);
            Assert.Equal("500", start.labRewardGoldNum.text);
            Assert.False(trial.m_entrance.gameObject.activeSelf);
            SmallGameRig.Start(start);
            Assert.True(play.uiPlayTrial.gameObject.activeSelf);

            // Passing the first checkpoint opens the next; falling off brings the car back to it.
            TrialPlayerPathPionts path = SmallGameControl.GetCurrentTrialPlayerPathPionts();
            Assert.True(path.list_Points[0].activeSelf);
            Host.Send(game.smallGameCar.gameObject, "OnTriggerEnter", path.list_Points[0].GetComponent<Collider>());
            Assert.False(path.list_Points[0].activeSelf);
            Assert.True(path.list_Points[1].activeSelf);
            // The car is dropped below the track before the death trigger fires. It must then
            // reappear at the position of the last checkpoint it passed, not at the start spot.
            game.smallGameCar.transform.position = new Vector3(0f, -50f, 0f);
            SmallGameRig.Send(trial.m_entity.GetComponentInChildren<TrialDeathCheck>(), "OnTriggerEnter");
            Assert.Equal(path.list_PointPositions[0], game.smallGameCar.transform.position);

            // Sixty frames pass before the finish, which is what puts both the shown time and the
            // best time at 0:02 and the saved value between 1.9 and 2.4.
            Host.Step(60);
            SmallGameRig.Send(trial.m_entity.GetComponentInChildren<FinishCheck>(), "OnTriggerEnter");
            Host.Step(10);
            UISmallGameDecision decision = Object.FindObjectOfType<UISmallGameDecision>();
            Assert.Same(decision.success, decision.decisionShow.mainTexture);
            Assert.Equal(gold + 500, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            UICamera.Click(decision.btnScreen.gameObject);
            Host.Step(10);
            UISmallGameFinish finish = Object.FindObjectOfType<UISmallGameFinish>();
            Assert.StartsWith("0:02:", finish.labScore.text);
            Assert.StartsWith("0:02:", finish.labBestScore.text);

            // Going back must restore the Normal level type and destroy the small-game car;
            // Assert.False relies on Unity's destroyed-object check. The current car must return
            // at the game's back spot. The entity must be cleared and the entrance reopened, and
            // the best time must be saved under the key Trial1.
            UICamera.Click(finish.btnBack.gameObject);
            Host.Step(10);
            Assert.Equal(GameLevelType.Normal, GlobalData.GetGameLevelType());
            Assert.False(game.smallGameCar);
            Assert.True(game.currentCarControl.gameObject.activeSelf);
            Assert.Equal(trial.smallGameInfoStruct.tranCurrentCarPosition.position, game.currentCarControl.transform.position);
            Assert.Null(trial.m_entity);
            Assert.True(trial.m_entrance.gameObject.activeSelf);
            Assert.InRange(PlayerPrefs.GetFloat("Trial1", 0f), 1.9f, 2.4f);
        }

        [Fact]
        public void ACheckpointAddedToATrialPathIsATriggerBoxTenUnitsOn()
        {
            TrialPlayerPathPionts path = new GameObject("Path").AddComponent<TrialPlayerPathPionts>();
            // A point added at index 1 must carry exactly one trigger box of size 3 by 1 by 3,
            // recorded at x 10, ten units on from the point at index 0.
            path.AddPathPoint(0);
            path.AddPathPoint(1);
            Collider box = Assert.Single(path.list_Points[1].GetComponents<Collider>());
            Assert.True(box.isTrigger);
            Assert.Equal(new Vector3(3, 1, 3), ((BoxCollider)box).size);
            Assert.Equal(new Vector3(10, 0, 0), path.list_PointPositions[1]);
        }

        [Fact]
        public void DestructionCountsKnockedBoxesAgainstTheClockAndRestarts()
        {
            Boot();
            GameControl game = SmallGameRig.Build();
            IndividDestruction destruction = SmallGameRig.Game<IndividDestruction>();
            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);
            UISmallGameStart start = SmallGameRig.Enter(destruction);
            // A destruction shows the box sign, and its reward as X100 per box.
            Assert.Equal("Game_box", start.sprTitleSign.spriteName);
            Assert.Equal("X100", start.labRewardGoldNum.text);
            SmallGameRig.Start(start);

            DestructionBoxTrigger[] boxes = destruction.m_entity.GetComponentsInChildren<DestructionBoxTrigger>();
            Assert.Equal(3, boxes.Length);
            // Two knocked boxes hide those boxes and make the score 2. After forty frames the
            // one-second limit is over. Two meets requirementCount 2, so the result is a success
            // and pays 2 times 100, which is 200.
            SmallGameRig.Send(boxes[0], "OnTriggerEnter");
            SmallGameRig.Send(boxes[1], "OnTriggerEnter");
            Assert.False(boxes[0].gameObject.activeSelf);
            Assert.Equal(2, SmallGameControl.GetCurrentScore());
            Host.Step(40);
            UISmallGameDecision decision = Object.FindObjectOfType<UISmallGameDecision>();
            Assert.Same(decision.success, decision.decisionShow.mainTexture);
            Assert.Equal(gold + 200, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            UICamera.Click(decision.btnScreen.gameObject);
            Host.Step(10);
            UISmallGameFinish finish = Object.FindObjectOfType<UISmallGameFinish>();
            // The finish screen shows the score over the requirement: 2 / 2.
            Assert.Equal("2 / 2", finish.labScore.text);

            // Again: the boxes stand up, the score is back to 0, and one box is too few for a reward.
            UICamera.Click(finish.btnRestart.gameObject);
            Host.Step(2);
            Assert.True(boxes[0].gameObject.activeSelf);
            Assert.Equal(0, SmallGameControl.GetCurrentScore());
            // After a restart one box gives a score of 1, below the requirement of 2. The run
            // fails and the gold stays at the earlier plus 200.
            SmallGameRig.Send(boxes[2], "OnTriggerEnter");
            Host.Step(40);
            Assert.Same(decision.failed, decision.decisionShow.mainTexture);
            Assert.Equal(gold + 200, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
        }

        [Fact]
        public void SafeDrivingFailsOnTooManyHitsAndPaysWhenFinishedSafely()
        {
            Boot();
            GameControl game = SmallGameRig.Build();
            IndividSafeDriving safe = SmallGameRig.Game<IndividSafeDriving>();
            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);
            SmallGameRig.Start(SmallGameRig.Enter(safe));
            // Entering a safe driving hands the entity's own traffic settings to SmallGameControl
            // and hides the camera-switch button.
            Assert.Same(safe.m_entity.aiSafeDriving, SmallGameControl.GetCurrentAISafeDriving());
            Assert.False(UIPlay.Instance.btnSwtichCamera.gameObject.activeSelf);

            // One hit out of the allowed three leaves 2, and the remaining count turns red. The
            // third hit ends the run as a failure that pays nothing, and the finish screen shows
            // Fail.
            SmallGameControl.AddToHitTimes();
            Host.Step(2);
            Assert.Equal("2", UIPlay.Instance.uiPlaySafeDriving.labRemainToHit.text);
            Assert.Equal(Color.red, UIPlay.Instance.uiPlaySafeDriving.labRemainToHit.color);
            SmallGameControl.AddToHitTimes();
            SmallGameControl.AddToHitTimes();
            Host.Step(10);
            UISmallGameDecision decision = Object.FindObjectOfType<UISmallGameDecision>();
            Assert.Same(decision.failed, decision.decisionShow.mainTexture);
            Assert.Equal(gold, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            UICamera.Click(decision.btnScreen.gameObject);
            Host.Step(10);
            UISmallGameFinish finish = Object.FindObjectOfType<UISmallGameFinish>();
            Assert.Equal("Fail", finish.labScore.text);

            // A restart gives a fresh run. Reaching the finish with no hits succeeds and pays the
            // 300 reward.
            UICamera.Click(finish.btnRestart.gameObject);
            Host.Step(30);
            SmallGameRig.Send(safe.m_entity.GetComponentInChildren<FinishCheck>(), "OnTriggerEnter");
            Host.Step(10);
            Assert.Same(decision.success, decision.decisionShow.mainTexture);
            Assert.Equal(gold + 300, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
        }

        [Fact]
        public void RammingTrafficCarsUsesUpTheHitsOncePerCarAndLosesTheRun()
        {
            Boot();
            GameControl game = SmallGameRig.Build();
            IndividSafeDriving safe = SmallGameRig.Game<IndividSafeDriving>();
            TrafficTests.BuildAICarPrefabs();
            new GameObject("AICarManager").AddComponent<AICarManager>();
            // The settings on the prefab are changed before entering, because the entity spawned
            // by the game is built from them. Six waypoints from (100, 0, 200), 20 apart along x,
            // and a limit of three cars give the three traffic cars.
            AISafeDriving traffic = ((EntitySafeDriving)safe.perfabEntity).aiSafeDriving;
            traffic.list_AIPathPoints = new[] { TrafficTests.Path("Course", new Vector3(100, 0, 200), new Vector3(20, 0, 0), 6) };
            traffic.maxAICarCount = 3;
            SmallGameRig.Start(SmallGameRig.Enter(safe));
            CarAIController[] cars = Object.FindObjectsOfType<CarAIController>();
            Assert.Equal(3, cars.Length);
            var hit = new Collision { collider = SmallGameRig.Collider(game.smallGameCar.gameObject) };
            UILabel remain = UIPlay.Instance.uiPlaySafeDriving.labRemainToHit;

            // The same car rammed twice is one hit; a second car makes two.
            Host.Send(cars[0].gameObject, "OnCollisionEnter", hit);
            Host.Send(cars[0].gameObject, "OnCollisionEnter", hit);
            Host.Step(2);
            Assert.Equal("2", remain.text);
            Host.Send(cars[1].gameObject, "OnCollisionEnter", hit);
            Host.Step(2);
            Assert.Equal("1", remain.text);
            Host.Send(cars[2].gameObject, "OnCollisionEnter", hit);
            Host.Step(10);
            UISmallGameDecision decision = Object.FindObjectOfType<UISmallGameDecision>();
            Assert.Same(decision.failed, decision.decisionShow.mainTexture);
        }

        [Fact]
        public void ALostSafeDrivingRunKeepsTheSavedBestAndAWonRunRecordsIt()
        {
            Boot();
            // A best time of 50 seconds is saved before the games are built.
            PlayerPrefs.SetFloat("SafeDriving1", 50f);
            SmallGameRig.Build();
            IndividSafeDriving safe = SmallGameRig.Game<IndividSafeDriving>();
            SmallGameRig.Start(SmallGameRig.Enter(safe));
            // Three hits lose the run. The finish screen still shows the saved best as 0:50:000,
            // and going back leaves the saved value at 50.
            for (int i = 0; i < 3; i++) SmallGameControl.AddToHitTimes();
            Host.Step(10);
            UICamera.Click(Object.FindObjectOfType<UISmallGameDecision>().btnScreen.gameObject);
            Host.Step(10);
            UISmallGameFinish finish = Object.FindObjectOfType<UISmallGameFinish>();
            Assert.Equal("0:50:000", finish.labBestScore.text);
            UICamera.Click(finish.btnBack.gameObject);
            Host.Step(10);
            Assert.Equal(50f, PlayerPrefs.GetFloat("SafeDriving1"));

            // The game is entered again through the same entrance. The finish object found after
            // the lost run is reused, because the same finish screen comes back. A win after about
            // thirty frames saves a time between 1 and 2 seconds in place of the slower 50.
            SmallGameRig.Start(SmallGameRig.Enter(safe));
            Host.Step(30);
            SmallGameRig.Send(safe.m_entity.GetComponentInChildren<FinishCheck>(), "OnTriggerEnter");
            Host.Step(10);
            UICamera.Click(Object.FindObjectOfType<UISmallGameDecision>().btnScreen.gameObject);
            Host.Step(10);
            UICamera.Click(finish.btnBack.gameObject);
            Host.Step(10);
            Assert.InRange(PlayerPrefs.GetFloat("SafeDriving1"), 1f, 2f);
        }

        [Fact]
        public void ADestructionGameFliesThroughTheScenesPointsBeforeAndAfterATrial()
        {
            Boot();
            SmallGameRig.Build();
            // The camera's scene flight uses two aim points at height 100. The trial gets its own
            // camera path on its prefab, at the prefab's height, with points 300 apart.
            CamSeeScene see = CamCarControl.Instance.m_camSeeScene;
            var scene = new GameObject("ScenePoints");
            see.list_aimPoints.Add(DriveRig.Child(scene, "Point_0", new Vector3(0, 100, 0)).gameObject);
            see.list_aimPoints.Add(DriveRig.Child(scene, "Point_1", new Vector3(0, 100, 300)).gameObject);
            IndividTrial trial = SmallGameRig.Game<IndividTrial>();
            var path = SmallGameRig.Part<TrialCameraPathPionts>(trial.perfabEntity, "CameraPath");
            for (int i = 0; i < 2; i++)
                path.list_Points.Add(SmallGameRig.Part<Transform>(path, "Point_" + i).gameObject);
            path.list_Points[1].transform.localPosition = new Vector3(0, 0, 300);
            IndividDestruction destruction = SmallGameRig.Game<IndividDestruction>();

            // The destruction, trial and destruction sequence checks two things. Entering a
            // destruction puts the camera on the scene points at y 100. Entering a trial puts it
            // on the trial's own path at y 0. Each rules screen is left through its back button.
            foreach (SmallGameIndivid game in new SmallGameIndivid[] { destruction, trial, destruction })
            {
                Host.Step(10);
                UISmallGameStart start = SmallGameRig.Enter(game);
                Assert.Equal(game == trial ? 0f : 100f, see.transform.position.y, 3);
                UICamera.Click(start.btnBack.gameObject);
            }
        }
    }
}
