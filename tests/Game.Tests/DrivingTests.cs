// Tests of driving the player car: the start of a drive, its input kinds and assists, its sound,
// cameras, HUD, pause and the trailer. DriveRig builds the objects a play scene holds, in code.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Builds the player car, the cameras and the play screen as the play scene holds them.</summary>
    public static class DriveRig
    {
        /// <summary>
        /// Creates an empty child at the given local position; passing false to SetParent keeps the
        /// local values, so localPosition is measured from the parent even if the parent has moved
        /// or rotated.
        /// </summary>
        public static Transform Child(GameObject parent, string name, Vector3 localPosition)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = localPosition;
            return go.transform;
        }

        /// <summary>
        /// Adds a CarWheel on a new child at the given local point; DressCar places the four at x =
        /// ±0.8 and z = ±1.3, so front wheels have z = 1.3 and left wheels have x = -0.8.
        /// </summary>
        static CarWheel Wheel(GameObject car, string name, Vector3 at)
        {
            return Child(car, name, at).gameObject.AddComponent<CarWheel>();
        }

        /// <summary>Gives a car object (an inactive one or a prefab) its wheels, parts and camera anchors.</summary>
        public static void DressCar(GameObject car)
        {
            // A car that already carries a CarSetting is left as it is, so dressing the same
            // prefab in two tests adds no second set of wheels or parts.
            if (car.GetComponent<CarSetting>() != null) return;
            car.layer = LayerMask.NameToLayer("PlayerCar");
            car.AddComponent<Rigidbody>().mass = 1200f;
            // A prefab may already hold a CarControl; it is reused, and only a bare object gets a
            // new one.
            CarControl control = car.GetComponent<CarControl>() ?? car.AddComponent<CarControl>();
            control.carWheelFL = Wheel(car, "WheelFL", new Vector3(-0.8f, 0f, 1.3f));
            control.carWheelFR = Wheel(car, "WheelFR", new Vector3(0.8f, 0f, 1.3f));
            control.carWheelBL = Wheel(car, "WheelBL", new Vector3(-0.8f, 0f, -1.3f));
            control.carWheelBR = Wheel(car, "WheelBR", new Vector3(0.8f, 0f, -1.3f));
            // Only the front axle gets an anti-roll bar, tied to the two front wheels set just
            // above.
            control.frontAntiRollBar = car.AddComponent<CarAntiRollBar>();
            control.frontAntiRollBar.wheelL = control.carWheelFL;
            control.frontAntiRollBar.wheelR = control.carWheelFR;
            var lights = Child(car, "Lights", Vector3.zero).gameObject;
            lights.AddComponent<CarLights>().carForwardLights = Child(lights, "Forward", Vector3.zero);
            Child(car, "Exhaust", Vector3.zero).gameObject.AddComponent<CarExhaust>();
            // The centre of mass sits 0.3 below the car's origin.
            control.m_centerOfMass = Child(car, "CenterOfMass", new Vector3(0f, -0.3f, 0f));
            var body = Child(car, "Body", Vector3.zero).gameObject;
            // The body mesh has two vertices: index 0 is the nose at z = 2 and index 1 the tail at
            // z = -2. The crash test reads vertex 0 before and after a hit to measure the dent and
            // the repair.
            body.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0f, 0.5f, 2f), new Vector3(0f, 0.5f, -2f) } };
            CarChassis chassis = Child(car, "Chassis", Vector3.zero).gameObject.AddComponent<CarChassis>();
            chassis.exteriorCar = body.transform;
            chassis.interiorCar = Child(chassis.gameObject, "Interior", Vector3.zero);
            chassis.carWheel = Child(chassis.gameObject, "WheelModels", Vector3.zero);
            // The chassis collider is a trigger, so the chassis trigger test can send it
            // OnTriggerEnter and OnTriggerExit.
            chassis.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            chassis.gameObject.AddComponent<CarChassisTigger>();
            // The seat child hangs under the interior at height 1 and carries the joint and
            // adapter that follow the car's inside view.
            var inside = Child(chassis.interiorCar.gameObject, "Seat", new Vector3(0f, 1f, 0f)).gameObject;
            inside.AddComponent<ConfigurableJoint>();
            inside.AddComponent<KeepOrigin>();
            inside.AddComponent<CarInsideAdapter>();
            // The arrow starts disabled; the crash test shows it later by calling ShowDirArrow and
            // setting a target.
            car.AddComponent<CarArrow>().enabled = false;
            // Damage deforms only the body mesh, which is the mesh whose vertex 0 the crash test
            // measures.
            car.AddComponent<CarDamage>().DeformMeshes = new[] { body.GetComponent<MeshFilter>() };
            car.AddComponent<CarSetting>();
            car.AddComponent<CarGearDetect>();
            car.AddComponent<CarExtremeInputUI>();
            car.AddComponent<CarVisualShow>();
            car.AddComponent<CarTrigger>();
            car.AddComponent<CarAudio>();
            // Each camera anchor is a child at a fixed offset: the look point 1 above the origin,
            // the back view 2 up and 6 behind, the inside view near the seat, the side view 5 to
            // the right, and the orbit anchor at the origin with its own CarCameraAround.
            CarCamera cam = car.AddComponent<CarCamera>();
            cam.cameraLookPosition = Child(car, "Look", new Vector3(0f, 1f, 0f));
            cam.cameraLockBack = Child(car, "Back", new Vector3(0f, 2f, -6f));
            cam.cameraLockInside = Child(car, "Inside", new Vector3(0f, 1f, 0.2f));
            cam.cameraLockSideView = Child(car, "Side", new Vector3(5f, 1f, 0f));
            cam.cameraLockSelfAround = Child(car, "Around", Vector3.zero);
            cam.cameraLockSelfAround.gameObject.AddComponent<CarCameraAround>();
        }

        /// <summary>
        /// Dresses the car while it is inactive. Unity does not run Awake or OnEnable on an
        /// inactive object, so the car's components first start when SetActive(true) runs, with
        /// their wheels and anchors already assigned.
        /// </summary>
        public static CarControl NewCar()
        {
            var car = new GameObject("PlayerCar");
            car.SetActive(false);
            DressCar(car);
            car.SetActive(true);
            return car.GetComponent<CarControl>();
        }

        /// <summary>Puts the car's four wheels on a ground collider, with the given slips.</summary>
        public static void Ground(CarControl car, float forwardSlip = 0f, float sidewaysSlip = 0f, float rpm = 0f)
        {
            // All cars share one object named "Ground" with a BoxCollider; it is created on the
            // first call and found on later calls, and a BoxCollider is added if it has none.
            Collider ground = (GameObject.Find("Ground") ?? new GameObject("Ground")).GetComponent<BoxCollider>()
                ?? GameObject.Find("Ground").AddComponent<BoxCollider>();
            // Every wheel is set the same way: grounded, at the given rpm, with a hit point 0.5
            // below its centre, an upward normal and the given forward and sideways slips.
            foreach (CarWheel wheel in new[] { car.carWheelFL, car.carWheelFR, car.carWheelBL, car.carWheelBR })
            {
                WheelCollider wc = wheel.getWheelCollider();
                wc.grounded = true;
                wc.rpm = rpm;
                // WheelHit is a struct, so a whole new value is built and assigned; tests that
                // want different slips per axle read it, change it and write it back.
                wc.groundHit = new WheelHit { point = wheel.transform.position - Vector3.up * 0.5f, normal = Vector3.up, collider = ground, forwardSlip = forwardSlip, sidewaysSlip = sidewaysSlip };
            }
        }

        /// <summary>
        /// Each button gets a UISprite next to its UIButton, so code that changes the button's
        /// sprite has one to work on.
        /// </summary>
        static UIButton Button(GameObject parent, string name)
        {
            var go = Child(parent, name, Vector3.zero).gameObject;
            go.AddComponent<UISprite>();
            return go.AddComponent<UIButton>();
        }

        /// <summary>The sound and visual settings every car reads, kept across scenes.</summary>
        public static CarCommonSetting NewCommonSetting()
        {
            var go = new GameObject("CarCommonSetting");
            CarCommonSetting common = go.AddComponent<CarCommonSetting>();
            common.m_skidmarks = new GameObject("Skidmarks").AddComponent<Skidmarks>();
            // Every public AudioClip field of CarCommonSetting is loaded from Resources under
            // "Sounds/" plus the field's own name, so a new clip field only needs an asset of the
            // same name there.
            foreach (var f in typeof(CarCommonSetting).GetFields())
                if (f.FieldType == typeof(AudioClip)) f.SetValue(common, Resources.Load<AudioClip>("Sounds/" + f.Name));
            common.carDirArrow = Resources.Load<GameObject>("Prefabs/CarDirArrow");
            // One particle system stands in as the contact sparkle; the crash test expects it to
            // be playing after a hit.
            var sparkle = new GameObject("Sparkle");
            sparkle.AddComponent<ParticleSystem>();
            common.contactSparkles = new[] { sparkle };
            return common;
        }

        /// <summary>The follow camera with its pivot and child camera, and the scene camera switcher.</summary>
        public static CamCarControl NewCameras()
        {
            // The camera root stays inactive while it is assembled, so CamCarControl and the
            // follow camera start only after their references are set at the end.
            var go = new GameObject("CamCarControl");
            go.SetActive(false);
            var followGo = Child(go, "Follow", Vector3.zero).gameObject;
            followGo.AddComponent<Camera>();
            followGo.AddComponent<CamThroughWall>();
            // The follow camera's pivot is a child of it and the child camera a child of the
            // pivot; the camera test expects the child camera to be active in the inside view.
            CamSmoothFollow follow = followGo.AddComponent<CamSmoothFollow>();
            follow.camera = followGo.GetComponent<Camera>();
            follow.pivot = Child(followGo, "Pivot", Vector3.zero);
            follow.childCamera = Child(follow.pivot.gameObject, "ChildCamera", Vector3.zero);
            CamCarControl control = go.AddComponent<CamCarControl>();
            control.m_camSmoothFollow = follow;
            // Both scene cameras start disabled with an empty aim list; the scene camera test
            // fills the list and opens them itself.
            control.m_camSeeScene = go.AddComponent<CamSeeScene>();
            control.m_camSeeScene.list_aimPoints = new System.Collections.Generic.List<GameObject>();
            control.m_camSeeScene.enabled = false;
            control.m_camWatchScene = go.AddComponent<CamWatchScene>();
            control.m_camWatchScene.enabled = false;
            go.SetActive(true);
            return control;
        }

        /// <summary>The play screen under the screen switcher, with its pause screen.</summary>
        public static UIPlay NewHud()
        {
            // The UI root stays inactive until every screen and field is wired, so UIControl and
            // UIPlay start with their references in place.
            var root = new GameObject("UI Root");
            root.SetActive(false);
            UIControl uiControl = root.AddComponent<UIControl>();
            root.AddComponent<Camera>();
            root.AddComponent<UICamera>();
            var playGo = Child(root, "UIPlay", Vector3.zero).gameObject;
            UIPlay play = playGo.AddComponent<UIPlay>();
            // Every public UIButton field of UIPlay gets its own child button named after the
            // field, which is why tests can reach play.btnPause, btnMoveForward and the others
            // without wiring each one here.
            foreach (var f in typeof(UIPlay).GetFields())
                if (f.FieldType == typeof(UIButton)) f.SetValue(play, Button(playGo, f.Name));
            // The ESP, TC and ABS buttons get a "state" sprite child; the assist test reads the
            // ABS light by finding "state".
            foreach (UIButton b in new[] { play.btnCarESP, play.btnCarTC, play.btnCarABS })
                Child(b.gameObject, "state", Vector3.zero).gameObject.AddComponent<UISprite>();
            // The eye stick button also holds the joystick, with a "Thumb" child as the part that
            // moves.
            UIJoyStick joy = play.btnJoyStick.gameObject.AddComponent<UIJoyStick>();
            joy.target = Child(play.btnJoyStick.gameObject, "Thumb", Vector3.zero);

            // The steering panel holds two arrow buttons under one object and two wheels, one for
            // the outside views and one for the inside view; the input kind decides which of these
            // objects is shown.
            var steerGo = Child(playGo, "Steer", Vector3.zero).gameObject;
            UIPlaySteer steer = steerGo.AddComponent<UIPlaySteer>();
            steer.obj_UISteerButton = Child(steerGo, "SteerButton", Vector3.zero).gameObject;
            steer.btnLeft = Button(steer.obj_UISteerButton, "Left");
            steer.btnRight = Button(steer.obj_UISteerButton, "Right");
            steer.obj_UISteerWheel = Child(steerGo, "SteerWheel", Vector3.zero).gameObject;
            steer.obj_UISteerWheelInside = Child(steerGo, "SteerWheelInside", Vector3.zero).gameObject;
            steer.uiSteerWheel = steer.obj_UISteerWheel.AddComponent<UISteerWheel>();
            steer.uiSteerWheelInside = steer.obj_UISteerWheelInside.AddComponent<UISteerWheel>();
            play.uiPlaySteer = steer;

            // The speed panel has a speed label, a gear label and a bar sprite; the HUD test reads
            // all three.
            var speedGo = Child(playGo, "Speed", Vector3.zero).gameObject;
            UIPlaySpeedShow speed = speedGo.AddComponent<UIPlaySpeedShow>();
            speed.lab_maxSpeed = Child(speedGo, "Speed", Vector3.zero).gameObject.AddComponent<UILabel>();
            speed.lab_gearNum = Child(speedGo, "Gear", Vector3.zero).gameObject.AddComponent<UILabel>();
            speed.spr_maxSpeed = Child(speedGo, "Bar", Vector3.zero).gameObject.AddComponent<UISprite>();
            play.uiPlaySpeedShow = speed;

            // The small map's listener button is what opens the big map.
            var mapGo = Child(playGo, "SmallMap", Vector3.zero).gameObject;
            UIPlaySmallMap smallMap = mapGo.AddComponent<UIPlaySmallMap>();
            smallMap.btnListener = Button(mapGo, "MapButton");
            play.uiPlaySmallMap = smallMap;

            // The pause screen starts inactive, like a hidden screen in the scene, and gets one
            // button per public UIButton field of UIPause, named after the field.
            var pauseGo = Child(root, "UIPause", Vector3.zero).gameObject;
            pauseGo.SetActive(false);
            UIPause pause = pauseGo.AddComponent<UIPause>();
            foreach (var f in typeof(UIPause).GetFields())
                if (f.FieldType == typeof(UIButton)) f.SetValue(pause, Button(pauseGo, f.Name));
            // The back button's label child gives the pause screen a label it can set.
            Child(pause.btnBack.gameObject, "Label", Vector3.zero).gameObject.AddComponent<UILabel>();
            pause.settingStateShowMusic = Child(pauseGo, "Music", Vector3.zero).gameObject.AddComponent<SettingStateShow>();
            pause.settingStateShowSound = Child(pauseGo, "Sound", Vector3.zero).gameObject.AddComponent<SettingStateShow>();
            pause.backGround = Child(pauseGo, "Background", Vector3.zero).gameObject;
            // The big map also starts inactive, with a full-screen button to close it and a player
            // marker whose local position and turn the map test reads.
            var bigMapGo = Child(root, "UIMap", Vector3.zero).gameObject;
            bigMapGo.SetActive(false);
            UIMap bigMap = bigMapGo.AddComponent<UIMap>();
            bigMap.btnScreen = Button(bigMapGo, "Screen");
            bigMap.playerPoint = Child(bigMapGo, "PlayerPoint", Vector3.zero);
            // UIControl is handed all three screens so it can switch between play, pause and map.
            uiControl.uiMap = bigMapGo;
            uiControl.uiPause = pauseGo;
            uiControl.uiPlay = playGo;
            root.SetActive(true);
            return play;
        }

        /// <summary>A drive as the play scene starts it: car, cameras, play screen and GameControl.</summary>
        public static GameControl StartDrive(CarControl sceneCar = null)
        {
            // The common settings, cameras and HUD are built before GameControl, so they exist
            // when GameControl starts on the next step.
            NewCommonSetting();
            NewCameras();
            NewHud();
            GameControl game = new GameObject("GameControl").AddComponent<GameControl>();
            // Runs one step so GameControl's start-up has happened before the drive is returned.
            Host.Step(1);
            return game;
        }
    }

    public class DrivingTests : GameTest
    {
        [Fact]
        public void DriveStartsWithTheCarAtTheGarage()
        {
            Boot();
            // Car ids count from 1 while the prefab path array counts from 0, hence the minus one.
            string path = ResourcesManage.path_PerfabCars[GameData.GetPlayerCarID() - 1];
            // The player's car prefab is dressed before the drive starts, so the car GameControl
            // provides has the wheels, cameras and parts the assertions read.
            DriveRig.DressCar(((CarControl)Resources.Load(path, typeof(CarControl))).gameObject);

            GameControl game = DriveRig.StartDrive();

            CarControl car = game.currentCarControl;
            Assert.True(car.gameObject.activeInHierarchy);
            // The car is expected to stand at the current garage's origin, to be the car the play
            // screen drives, and to be the follow camera's target through its look point.
            Assert.Equal(GarageManage.CurrentGarage.originPosition, car.transform.position);
            Assert.Same(car, UIPlay.Instance.m_carControl);
            Assert.Same(car.GetComponent<CarCamera>().cameraLookPosition, CamCarControl.Instance.m_camSmoothFollow.target);
        }

        [Fact]
        public void PedalsAndArrowsDriveAndSteerTheWheels()
        {
            Boot();
            // Arrow buttons are chosen so the right arrow can be pressed as a button.
            PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerButton);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            DriveRig.Ground(car);
            UIPlay play = UIPlay.Instance;

            // Forward pedal and right arrow are held together for ten steps.
            UICamera.Press(play.btnMoveForward.gameObject, true);
            UICamera.Press(play.uiPlaySteer.btnRight.gameObject, true);
            Host.Step(10);

            WheelCollider front = car.carWheelFL.getWheelCollider();
            // The car is expected in first gear with drive torque on a front and a rear wheel.
            Assert.Equal(1, car.inputGear);
            Assert.True(front.motorTorque > 0f);
            Assert.True(car.carWheelBR.getWheelCollider().motorTorque > 0f);
            // Turning right gives positive steer angles, and the right front wheel, on the inside
            // of the turn, is expected to turn further than the left.
            Assert.True(front.steerAngle > 0f && car.carWheelFR.getWheelCollider().steerAngle > front.steerAngle);

            UICamera.Press(play.btnMoveForward.gameObject, false);
            // With the pedal released and the handbrake held, the drive torque drops to zero and
            // the rear wheels brake harder than the front.
            UICamera.Press(play.btnHandBrake.gameObject, true);
            Host.Step(2);
            Assert.Equal(0f, front.motorTorque);
            Assert.True(car.carWheelBL.getWheelCollider().brakeTorque > front.brakeTorque);
        }

        [Fact]
        public void SteeringFollowsTheChosenInputKind()
        {
            Boot();
            // Starting on arrow buttons makes the later switches to tilt and wheel real changes of
            // input kind.
            PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerButton);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            UIPlaySteer steer = UIPlay.Instance.uiPlaySteer;
            WheelCollider front = car.carWheelFL.getWheelCollider();

            // Keys: A steers left until it is let go.
            Host.SetKey(KeyCode.A, true);
            // Ten steps on A give a negative (left) steer angle; thirty steps after release let
            // the wheels return to exactly zero.
            Host.Step(10);
            Assert.True(front.steerAngle < 0f);
            Host.SetKey(KeyCode.A, false);
            Host.Step(30);
            Assert.Equal(0f, front.steerAngle);

            // Tilt: the phone leaned right steers right; the arrows are hidden.
            PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.Acceleration);
            // The arrow buttons are expected to hide as soon as the input kind changes, before any
            // step runs.
            Assert.False(steer.obj_UISteerButton.activeSelf);
            // A tilt of 0.6 on x leans the phone right, and the front wheel's angle is expected to
            // become positive.
            Host.SetTilt(new Vector3(0.6f, 0f, 0f));
            Host.Step(30);
            Assert.True(front.steerAngle > 0f);

            // Wheel: turning the on-screen wheel anticlockwise (to the left) steers left.
            PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerWheel);
            Assert.True(steer.obj_UISteerWheel.activeSelf);
            // One step after the switch lets the wheel object take over before it is pressed.
            Host.Step(1);
            GameObject wheel = steer.uiSteerWheel.gameObject;
            // The wheel is pressed at (740, 360) and dragged by (-100, 100); the test expects this
            // to read as a positive wheel value and a negative, leftward steer angle.
            UICamera.Press(wheel, true, new Vector2(740f, 360f));
            UICamera.Drag(wheel, new Vector2(-100f, 100f));
            Host.Step(30);
            Assert.True(steer.uiSteerWheel.steerWheelX > 0f);
            Assert.True(front.steerAngle < 0f);
        }

        [Fact]
        public void AssistButtonsSwitchTheBrakeAndTractionHelpers()
        {
            Boot();
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            UIPlay play = UIPlay.Instance;
            // One front wheel collider is kept to compare brake torque before and after ABS is
            // switched off.
            WheelCollider front = car.carWheelFL.getWheelCollider();

            // ABS on: a locked, slipping wheel has its brake let go and the light turns red.
            DriveRig.Ground(car, forwardSlip: 1f);
            car.transform.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 10f);
            UICamera.Press(play.btnMoveBack.gameObject, true);
            Host.Step(20);
            Assert.True(car.ABSActive);
            // The front brake torque while ABS lets go is saved as the baseline for the next part.
            float released = front.brakeTorque;
            // The ABS light sprite turns red while ABS acts.
            Assert.Equal("Light_red", play.btnCarABS.transform.Find("state").GetComponent<UISprite>().spriteName);

            // ABS off: the same wheel keeps its brake.
            UICamera.Click(play.btnCarABS.gameObject);
            Host.Step(2);
            // One click on the ABS button turns it off in CarSetting and swaps the button's icon.
            Assert.False(car.GetComponent<CarSetting>().getCarABS());
            Assert.Equal("Icon_ABS02", play.btnCarABS.normalSprite);
            // Without ABS the same wheel should keep more than three times the brake torque it had
            // while ABS was releasing it.
            Assert.True(front.brakeTorque > released * 3f);

            // TC and ESP buttons switch CarControl's helpers.
            UICamera.Click(play.btnCarTC.gameObject);
            UICamera.Click(play.btnCarESP.gameObject);
            Assert.False(car.autoMotorMax);
            Assert.False(car.autoSteerMax);
        }

        [Fact]
        public void StabilityAndBrakeHelpersCorrectTheSlidingAxleAndStopTheCar()
        {
            Boot();
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            Rigidbody body = car.GetComponent<Rigidbody>();

            // Only the front axle slides past the threshold: the car understeers and one rear wheel brakes.
            DriveRig.Ground(car, sidewaysSlip: 6f);
            foreach (CarWheel wheel in new[] { car.carWheelBL, car.carWheelBR })
            {
                // WheelHit is a struct, so the hit is read, changed and written back; changing the
                // returned copy alone would leave the collider's hit as it was.
                WheelHit hit = wheel.getWheelCollider().groundHit;
                hit.sidewaysSlip = 0f;
                wheel.getWheelCollider().groundHit = hit;
            }
            Host.Step(2);
            // The left rear wheel is expected to brake at least 0.5 harder than the right rear.
            Assert.True(car.carWheelBL.getWheelCollider().brakeTorque > car.carWheelBR.getWheelCollider().brakeTorque + 0.5f);

            // Braking at walking pace slows the car down without throwing it backwards.
            DriveRig.Ground(car);
            body.velocity = new Vector3(0f, 0f, 0.3f);
            UICamera.Press(UIPlay.Instance.btnMoveBack.gameObject, true);
            Host.Step(3);
            // Starting at 0.3 m/s, three braked steps must leave the forward speed between 0 and
            // 0.29: slower, but not reversed.
            Assert.InRange(body.velocity.z, 0f, 0.29f);
        }

        [Fact]
        public void EngineSoundFollowsWheelSpeedAndTheSoundSwitch()
        {
            Boot();
            // Sound is turned on before the car is made, so its audio sources start in the on
            // state.
            GameData.SetSoundState(true);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            // The car's audio sources are looked up by name under "AllAudioSource"; the tests
            // depend on these exact names.
            Transform sources = car.transform.Find("AllAudioSource");
            AudioSource engineOn = sources.Find("Engine Sound On AudioSource").GetComponent<AudioSource>();
            AudioSource idle = sources.Find("Engine Sound Idle AudioSource").GetComponent<AudioSource>();

            // One hundred steps let the engine settle at idle; the pitch taken here is the
            // baseline for the rev check.
            Host.Step(100);
            Assert.True(engineOn.isPlaying);
            float idlePitch = engineOn.pitch;

            // With every wheel at 3000 rpm and the pedal held for sixty steps, the engine pitch
            // should rise by more than 0.3 over idle, the running sound get louder than 0.5 and
            // the idle sound drop below 0.5.
            DriveRig.Ground(car, rpm: 3000f);
            UICamera.Press(UIPlay.Instance.btnMoveForward.gameObject, true);
            Host.Step(60);
            Assert.True(engineOn.pitch > idlePitch + 0.3f);
            Assert.True(engineOn.volume > 0.5f);
            Assert.True(idle.volume < 0.5f);

            // Turning sound off stops the engine sound at once, and five more steps must not start
            // it again.
            GameData.SetSoundState(false);
            Assert.False(engineOn.isPlaying);
            Host.Step(5);
            Assert.False(engineOn.isPlaying);
            // Sound is turned back on so later tests do not start with it off.
            GameData.SetSoundState(true);
        }

        [Fact]
        public void EngineOfACarBornWithSoundOffRevsOnceSoundIsOn()
        {
            Boot();
            // The car is made while sound is off, then sound is turned on before driving, to check
            // the engine still revs above a pitch of 1.2.
            GameData.SetSoundState(false);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();

            GameData.SetSoundState(true);
            DriveRig.Ground(car, rpm: 3000f);
            UICamera.Press(UIPlay.Instance.btnMoveForward.gameObject, true);
            Host.Step(60);
            Assert.True(car.transform.Find("AllAudioSource/Engine Sound On AudioSource").GetComponent<AudioSource>().pitch > 1.2f);
        }

        [Fact]
        public void GearBrakeAndDriftCuesPlay()
        {
            Boot();
            GameData.SetSoundState(true);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            Transform sources = car.transform.Find("AllAudioSource");
            Rigidbody body = car.GetComponent<Rigidbody>();
            // One hundred steps of settling before any speed is set.
            Host.Step(100);

            // Two upshifts play the gear change; each upshift pops the exhaust.
            body.velocity = new Vector3(0f, 0f, 20f);
            Host.Step(12);
            Assert.True(sources.Find("Exhaust Fire AudioSource").GetComponent<AudioSource>().isPlaying);
            Assert.False(sources.Find("Gear Shift AudioSource").GetComponent<AudioSource>().isPlaying);
            // Raising the speed to 30 m/s for twelve more steps is expected to reach gear 4 and
            // play the gear change.
            body.velocity = new Vector3(0f, 0f, 30f);
            Host.Step(12);
            Assert.Equal(4, car.GetComponent<CarGearDetect>().currentGearNum);
            Assert.True(sources.Find("Gear Shift AudioSource").GetComponent<AudioSource>().isPlaying);

            // Braking with turning wheels sounds the brakes; sliding sideways lays marks and squeals.
            DriveRig.Ground(car, sidewaysSlip: 3f, rpm: 3000f);
            UICamera.Press(UIPlay.Instance.btnMoveBack.gameObject, true);
            Host.Step(15);
            Assert.True(sources.Find("Brake Sound AudioSource").GetComponent<AudioSource>().volume > 0.05f);
            AudioSource drift = sources.Find("Wheel Drift Sound AudioSource").GetComponent<AudioSource>();
            Assert.True(drift.isPlaying && drift.volume > 0.5f);
            // With the same slip on all four wheels the skid value is expected to be exactly 4,
            // and fifteen steps should lay at least 60 skid marks.
            Assert.Equal(4f, car.GetComponent<CarVisualShow>().totalSkidValue);
            Assert.True(CarCommonSetting.Instance.m_skidmarks.markCount >= 60);
        }

        [Fact]
        public void BrakeSoundFollowsThePedal()
        {
            Boot();
            GameData.SetSoundState(true);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            AudioSource brake = car.transform.Find("AllAudioSource/Brake Sound AudioSource").GetComponent<AudioSource>();
            GameObject pedal = UIPlay.Instance.btnMoveBack.gameObject;
            // The car moves at 10 m/s with slowly turning wheels (50 rpm), so pressing the brake
            // has wheels to slow.
            car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 10f);
            DriveRig.Ground(car, rpm: 50f);
            Host.Step(5);

            UICamera.Press(pedal, true);
            // Two steps after pressing give a volume between 0.001 and 0.02, thirty more bring it
            // to 0.1, and thirty steps after release it is back to exactly 0.
            Host.Step(2);                                               // a light touch
            Assert.InRange(brake.volume, 0.001f, 0.02f);
            Host.Step(30);                                              // pressed down
            Assert.Equal(0.1f, brake.volume, 3);
            UICamera.Press(pedal, false);
            Host.Step(30);
            Assert.Equal(0f, brake.volume);
        }

        [Fact]
        public void CameraButtonCyclesTheViews()
        {
            Boot();
            // The wheel input kind is chosen so the inside view's own steering wheel can be
            // checked.
            PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerWheel);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            UIPlay play = UIPlay.Instance;
            CarCamera carCamera = car.GetComponent<CarCamera>();
            CamSmoothFollow follow = CamCarControl.Instance.m_camSmoothFollow;

            // The first click goes to the locked back view; after one step the follow camera
            // stands at the car's back anchor.
            UICamera.Click(play.btnSwtichCamera.gameObject);
            Host.Step(1);
            Assert.Equal(CarCameraType.LockBack, follow.carCameraType);
            Assert.Equal(carCamera.cameraLockBack.position, follow.transform.position);

            // The second click goes to the inside view, which needs the child camera, the inside
            // anchor and the inside steering wheel all shown.
            UICamera.Click(play.btnSwtichCamera.gameObject);
            Assert.Equal(CarCameraType.LockInside, follow.carCameraType);
            Assert.True(follow.childCamera.gameObject.activeSelf);
            Assert.True(carCamera.cameraLockInside.gameObject.activeSelf);
            Assert.True(play.uiPlaySteer.obj_UISteerWheelInside.activeSelf);

            // Two more clicks reach the free-turn view, which follows the car's look point.
            UICamera.Click(play.btnSwtichCamera.gameObject);
            UICamera.Click(play.btnSwtichCamera.gameObject);
            Assert.Equal(CarCameraType.FreeTurn, follow.carCameraType);
            Assert.Same(carCamera.cameraLookPosition, follow.target);

            // Holding the eye stick orbits the car; letting go returns to the view before.
            UICamera.Press(play.btnJoyStick.gameObject, true);
            Assert.Equal(CarCameraType.LockSelfAround, follow.carCameraType);
            Assert.True(carCamera.cameraLockSelfAround.gameObject.activeSelf);
            UICamera.Press(play.btnJoyStick.gameObject, false);
            Assert.Equal(CarCameraType.FreeTurn, follow.carCameraType);
        }

        [Fact]
        public void EyeStickStaysUnderAHeldFingerAndResetsToTheCentre()
        {
            Boot();
            DriveRig.NewCar();
            DriveRig.StartDrive();
            GameObject stick = UIPlay.Instance.btnJoyStick.gameObject;
            UIJoyStick joy = UIPlay.Instance.vision_JoyStick;
            // The UI root is moved 10 back on z, so the interface camera sits 10 in front of the
            // plane the touch is projected onto.
            UIPlay.Instance.transform.parent.position = new Vector3(0f, 0f, -10f);   // the interface camera 10 in front of the touch plane
            // The finger is 40 right of and 60 above the screen centre, so the stick's y is
            // expected to be positive.
            Vector2 finger = new Vector2(Screen.width * 0.5f + 40f, Screen.height * 0.5f + 60f);

            // Let go and pressed again before the stick has sprung back, then held still.
            UICamera.Press(stick, true, finger);
            // Press, release, one step, press again: the second press comes before the stick has
            // sprung back, and the reading taken here must stay the same through ten steps of
            // holding still.
            UICamera.Press(stick, false, finger);
            Host.Step(1);
            UICamera.Press(stick, true, finger);
            float y = joy.joyStickPosY;
            Host.Step(10);
            Assert.True(y > 0f);
            Assert.Equal(y, joy.joyStickPosY);

            // resetPos is expected to put the stick's y back to exactly 0.
            joy.resetPos();
            Assert.Equal(0f, joy.joyStickPosY);
        }

        [Fact]
        public void PauseFreezesTheCarAndContinueRestoresIt()
        {
            Boot();
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            UIPlay play = UIPlay.Instance;
            UIPause pause = Object.FindObjectOfType<UIControl>().uiPause.GetComponent<UIPause>();
            Rigidbody body = car.GetComponent<Rigidbody>();
            // The velocity set here is the value Continue must bring back.
            body.velocity = new Vector3(3f, 0f, 12f);

            UICamera.Click(play.btnPause.gameObject);
            // Thirty steps after Pause, the pause screen is shown, the car and follow camera are
            // disabled and the velocity is zero, while the time scale stays at 1.
            Host.Step(30);
            Assert.True(pause.gameObject.activeSelf);
            Assert.False(car.enabled);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(Vector3.zero, body.velocity);
            Assert.False(CamCarControl.Instance.m_camSmoothFollow.enabled);

            // While the first-drive tutorial runs, tilt steering is refused with a tip.
            var tipGo = new GameObject("Tip");
            UIEffectTip tip = tipGo.AddComponent<UIEffectTip>();
            tip.lab_Info = tipGo.AddComponent<UILabel>();
            new GameObject("UIEffect").AddComponent<UIEffect>().uiEffectTip = tip;
            PlayerPossessData.SetCarExtremeInputType(CarSteerInputType.UISteerButton);
            // Tilt is refused here: the stored input kind stays on arrow buttons and the tip shows
            // the tutorial message.
            UICamera.Click(pause.btnAcceleration.gameObject);
            Assert.Equal(CarSteerInputType.UISteerButton, PlayerPossessData.GetCarSteerInputType());
            Assert.Equal(UIEffectTip.tipTutorial, tip.lab_Info.text);

            // Once the tutorial state is recorded, the same click is accepted: the kind changes,
            // is saved under "CARSTEERINPUTTYPE" as its int value, and the button gets its
            // selected sprite.
            TutorialManage.RecordTutorialOperationState();
            UICamera.Click(pause.btnAcceleration.gameObject);
            Assert.Equal(CarSteerInputType.Acceleration, PlayerPossessData.GetCarSteerInputType());
            Assert.Equal((int)CarSteerInputType.Acceleration, PlayerPrefs.GetInt("CARSTEERINPUTTYPE"));
            Assert.Equal("Control_gravity02", pause.btnAcceleration.normalSprite);

            // Continue enables the car and restores its velocity at once, before any step; the
            // screen hides and the follow camera returns after the steps that follow.
            UICamera.Click(pause.btnContinue.gameObject);
            Assert.True(car.enabled);
            Assert.Equal(new Vector3(3f, 0f, 12f), body.velocity);
            Host.Step(30);
            Assert.False(pause.gameObject.activeSelf);
            Assert.True(CamCarControl.Instance.m_camSmoothFollow.enabled);

            // Back to the menu: the loading scene opens the garage's car show.
            UICamera.Click(play.btnPause.gameObject);
            Host.Step(30);
            UICamera.Click(pause.btnBack.gameObject);
            Host.Step(30);
            Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
            Assert.Equal(UIControl.UIControlLoadType.CarShow, UIControl.uiControlLoadType);
            // The load type is static, so it is set back to Main to keep it from reaching later
            // tests.
            UIControl.uiControlLoadType = UIControl.UIControlLoadType.Main;
        }

        [Fact]
        public void PauseShowsTheFullScreenAdOnceInFifteenSeconds()
        {
            Boot();
            // A Platform object is added so the pause screen's ad calls have something to print.
            new GameObject("Platform").AddComponent<Platform>();
            DriveRig.NewCar();
            DriveRig.StartDrive();
            UIPlay play = UIPlay.Instance;
            UIPause pause = Object.FindObjectOfType<UIControl>().uiPause.GetComponent<UIPause>();
            // Seventy steps of 1 each pass before the first pause.
            Host.Step(70, 1f);

            // Printed captures the log written while the click runs; the first pause is expected
            // to print "Hide Admob FullScreen".
            string log = Printed(() => UICamera.Click(play.btnPause.gameObject));
            Assert.Contains("Hide Admob FullScreen", log);
            Host.Step(30);
            UICamera.Click(pause.btnContinue.gameObject);
            // Only ten more steps of 1 pass before the second pause, so the pause screen opens but
            // no full-screen show call is expected in the log.
            Host.Step(10, 1f);
            log = Printed(() => UICamera.Click(play.btnPause.gameObject));
            Assert.True(pause.gameObject.activeSelf);
            Assert.DoesNotContain("ShowFullScreenSmall", log);
        }

        [Fact]
        public void TrailerSetsAStuckCarBackOnItsWheels()
        {
            Boot();
            // The level type is global, so it is set to Normal to get the plain trailer.
            GlobalData.SetGameLevelType(GameLevelType.Normal);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            // The car is placed at (10, 0, 5), on its roof (roll 170) and falling at 2 m/s, with
            // the pedal held.
            car.transform.position = new Vector3(10f, 0f, 5f);
            car.transform.eulerAngles = new Vector3(0f, 90f, 170f);
            car.GetComponent<Rigidbody>().velocity = new Vector3(0f, -2f, 0f);
            UICamera.Press(UIPlay.Instance.btnMoveForward.gameObject, true);
            Host.Step(5);

            UICamera.Click(UIPlay.Instance.btnTrailer.gameObject);
            Host.Step(1);

            // The trailer is expected to lift the car by 1 to (10, 1, 5), clear the roll while
            // keeping the yaw of 90, stop it, and drop the pedal's motor torque to 0.
            Assert.Equal(new Vector3(10f, 1f, 5f), car.transform.position);
            Assert.True(Vector3.Distance(new Vector3(0f, 90f, 0f), car.transform.eulerAngles) < 0.01f);
            Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
            Assert.Equal(0f, car.inputMotorTorque);
        }

        [Fact]
        public void TrialTrailerReturnsToTheLastPathPointAndIsHeard()
        {
            Boot();
            GlobalData.SetGameLevelType(GameLevelType.Trial);
            CarControl car = DriveRig.NewCar();
            // The car gets a collider so the death check below can be sent it.
            car.gameObject.AddComponent<BoxCollider>();
            DriveRig.StartDrive();

            var trialGo = new GameObject("Trial");
            SmallGameIndivid trial = trialGo.AddComponent<SmallGameIndivid>();
            trial.smallGameInfoStruct = new SmallGameInfoStruct { smallGameType = SmallGameType.Trial };
            // The trial's start marker is at (0, 0, -20), where the trailer goes before any path
            // point is reached.
            trial.smallGameInfoStruct.tranSmallCarPosition = DriveRig.Child(trialGo, "Start", new Vector3(0f, 0f, -20f));
            trial.m_entity = DriveRig.Child(trialGo, "Entity", Vector3.zero).gameObject.AddComponent<SmallGameEntity>();
            TrialPlayerPathPionts path = DriveRig.Child(trial.m_entity.gameObject, "Path", Vector3.zero).gameObject.AddComponent<TrialPlayerPathPionts>();
            trial.m_entity.trialPlayerPathPionts = path;
            // Three path points at z = 0, 50 and 100 with yaws 0, 15 and 30; their positions and
            // angles are stored in lists by the same index.
            for (int i = 0; i < 3; i++)
            {
                GameObject point = DriveRig.Child(path.gameObject, "Point_" + i, new Vector3(0f, 0f, 50f * i)).gameObject;
                point.tag = "PlayerPathPoint";
                point.AddComponent<BoxCollider>().isTrigger = true;
                path.list_Points.Add(point);
                path.list_PointPositions.Add(point.transform.position);
                path.list_EulerAngles.Add(new Vector3(0f, 15f * i, 0f));
            }
            // The point count is set by hand to match the three points added.
            path.pathPointCount = 3;
            SmallGameControl.SetCurrentSmallGameIndivid(trial);
            int heard = 0;
            // The listener counts trailer uses; it is removed in finally so the count cannot reach
            // other tests even when an assertion fails.
            System.Action listener = () => heard++;
            CarTrigger.RegisterOnTrialUseTrailerListener(listener);
            try
            {
                // Before any point the trailer goes back to the start.
                UICamera.Click(UIPlay.Instance.btnTrailer.gameObject);
                Assert.Equal(new Vector3(0f, 0f, -20f), car.transform.position);

                // Entering point 1 is expected to hide it and show point 2.
                Host.Send(car.gameObject, "OnTriggerEnter", path.list_Points[1].GetComponent<Collider>());
                Assert.True(path.list_Points[2].activeSelf);
                Assert.False(path.list_Points[1].activeSelf);

                // Falling through a death check calls the trailer.
                car.transform.position = new Vector3(30f, -40f, 70f);
                var death = new GameObject("DeathCheck").AddComponent<TrialDeathCheck>();
                Host.Send(death.gameObject, "OnTriggerEnter", car.GetComponent<Collider>());

                // The trailer is expected to return the car to point 1 at (0, 0, 50) with its yaw
                // of 15, and the listener to have heard both uses, the button and the death check.
                Assert.Equal(new Vector3(0f, 0f, 50f), car.transform.position);
                Assert.True(Vector3.Distance(new Vector3(0f, 15f, 0f), car.transform.eulerAngles) < 0.01f);
                Assert.Equal(2, heard);
            }
            finally
            {
                CarTrigger.UnRegisterOnTrialUseTrailerListener(listener);
                // The global level type is set back to Normal for the tests after this one.
                GlobalData.SetGameLevelType(GameLevelType.Normal);
            }
        }

        [Fact]
        public void HudShowsSpeedGearAndMapOfTheCar()
        {
            Boot();
            // The minimap stays inactive until its material and children are set, so it starts
            // with them in place.
            var mapGo = new GameObject("MiniMap");
            mapGo.SetActive(false);
            MiniMapCircle miniMap = mapGo.AddComponent<MiniMapCircle>();
            miniMap.mat_MiniMap = new Material((Shader)null);
            miniMap.miniMapParent = DriveRig.Child(mapGo, "Parent", Vector3.zero);
            miniMap.point = DriveRig.Child(mapGo, "Point", Vector3.zero);
            mapGo.SetActive(true);
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            UIPlaySpeedShow speed = UIPlay.Instance.uiPlaySpeedShow;

            car.transform.position = new Vector3(210f, 0f, 420f);
            car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
            Host.Step(40);

            // The expected speed is the body speed in m/s times 3.6: at 20 m/s that is 72, and the
            // label must read from 70 to 74.
            float kmh = car.GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
            Assert.InRange(int.Parse(speed.lab_maxSpeed.text), (int)kmh - 2, (int)kmh + 2);
            // At this speed the gear label is expected to read 3, and the speed bar to have some
            // width.
            Assert.Equal("3", speed.lab_gearNum.text);
            Assert.True(speed.spr_maxSpeed.width > 0);
            // The map is expected to move opposite to the car at one seventh of its distance: x
            // 210 gives -30 and z 420 gives -60.
            Assert.True(Vector3.Distance(new Vector3(-30f, -60f, 0f), mapGo.transform.localPosition) < 0.001f);
        }

        [Fact]
        public void CarPartsAnswerCrashGroundAndTarget()
        {
            Boot();
            GameData.SetSoundState(true);
            CarControl car = DriveRig.NewCar();
            BoxCollider carCollider = car.gameObject.AddComponent<BoxCollider>();
            DriveRig.StartDrive();
            Mesh body = car.transform.Find("Body").GetComponent<MeshFilter>().mesh;
            // Vertex 0 is the body's nose at (0, 0.5, 2), taken before the hit.
            Vector3 nose = body.vertices[0];
            var wall = new GameObject("Wall").AddComponent<BoxCollider>();

            // The collision hits the car head-on at 20 m/s, with the contact at the nose in world
            // space and the normal pointing back.
            Host.Send(car.gameObject, "OnCollisionEnter", new Collision
            {
                collider = wall,
                relativeVelocity = new Vector3(0f, 0f, -20f),
                contacts = new[] { new ContactPoint { point = car.transform.TransformPoint(nose), normal = Vector3.back, thisCollider = carCollider, otherCollider = wall } },
            });
            // The nose is expected to be pushed in by 0.05 to about 0.2, with sparkles and the
            // crash sound playing.
            Assert.InRange(Vector3.Distance(nose, body.vertices[0]), 0.05f, 0.2001f);
            Assert.True(CarCommonSetting.Instance.contactSparkles[0].GetComponent<ParticleSystem>().isPlaying);
            Assert.True(car.transform.Find("AllAudioSource/Crash AudioSource").GetComponent<AudioSource>().isPlaying);

            // After Repair and 120 steps the nose is back within 0.001 of where it started.
            UICamera.Click(UIPlay.Instance.btnRepair.gameObject);
            Host.Step(120);
            Assert.True(Vector3.Distance(nose, body.vertices[0]) < 0.001f);

            // The chassis trigger turns the traction helper on when a collider enters and off when
            // it leaves.
            GameObject chassis = car.transform.Find("Chassis").gameObject;
            Host.Send(chassis, "OnTriggerEnter", wall);
            Assert.True(car.tractionHelperAction);
            Host.Send(chassis, "OnTriggerExit", wall);
            Assert.False(car.tractionHelperAction);

            // Shown before it has a target, the arrow stays off.
            car.GetComponent<CarArrow>().ShowDirArrow();
            Host.Step(1);
            car.GetComponent<CarArrow>().SetTargetPosition(car.transform.position + new Vector3(100f, 0f, 0f));
            Host.Step(1);
            Transform arrow = car.transform.Find("CarDirArrow(Clone)");
            // The arrow is expected 2.1 above the car's origin and turned to a yaw near 90, which
            // points along +x.
            Assert.Equal(car.transform.position + 2.1f * Vector3.up, arrow.position);
            Assert.InRange(arrow.eulerAngles.y, 89f, 91f);
        }

        [Fact]
        public void SmallMapOpensTheBigMapWhileTheDriveWaits()
        {
            Boot();
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            // The car stands at (400, 0, -800) with yaw 30.
            car.transform.position = new Vector3(400f, 0f, -800f);
            car.transform.eulerAngles = new Vector3(0f, 30f, 0f);
            UIMap map = Object.FindObjectOfType<UIControl>().uiMap.GetComponent<UIMap>();

            UICamera.Click(UIPlay.Instance.uiPlaySmallMap.btnListener.gameObject);
            Host.Step(30);
            Assert.True(map.gameObject.activeSelf);
            Assert.False(car.enabled);
            // The marker is expected at one quarter of the car's x and z: 400 gives 100 and -800
            // gives -200. A yaw of 30 becomes a z turn of 330, that is -30.
            Assert.Equal(new Vector3(100f, -200f, 0f), map.playerPoint.localPosition);
            Assert.InRange(map.playerPoint.localEulerAngles.z, 329.9f, 330.1f);

            // The full-screen button closes the map and enables the car again.
            UICamera.Click(map.btnScreen.gameObject);
            Host.Step(30);
            Assert.False(map.gameObject.activeSelf);
            Assert.True(car.enabled);
        }

        [Fact]
        public void SceneCamerasHandTheViewBackToTheFollowCamera()
        {
            Boot();
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            CamCarControl cams = CamCarControl.Instance;
            // Three aim points at height 10 and z = 0, 15 and 30 give the fly-through a path.
            for (int i = 0; i < 3; i++)
            {
                var aim = new GameObject("Aim" + i);
                aim.transform.position = new Vector3(0f, 10f, 15f * i);
                cams.m_camSeeScene.list_aimPoints.Add(aim);
            }

            cams.OpenSeeScene();
            // A pause and resume during the fly-through must not enable the follow camera again.
            GameControl.Instance.setPause();                            // a pause during the fly-through
            GameControl.Instance.setResume();
            Assert.False(cams.m_camSmoothFollow.enabled);
            Host.Step(10);
            // After ten steps the scene camera is expected between the first and second aim
            // points; after ninety more it has finished and the follow camera is back.
            Assert.InRange(cams.m_camSeeScene.transform.position.z, 1f, 14f);
            Host.Step(90);
            Assert.False(cams.m_camSeeScene.enabled);
            Assert.True(cams.m_camSmoothFollow.enabled);

            // The watch camera's target point is 50 up; after thirty steps it is expected part way
            // between the car and that point, and closing it hands the view back to the follow
            // camera.
            cams.m_camWatchScene.watchPosition = new GameObject("Watch").transform;
            cams.m_camWatchScene.watchPosition.position = new Vector3(0f, 50f, 0f);
            cams.OpenWatchScene();
            Host.Step(30);
            Assert.InRange(cams.m_camWatchScene.transform.position.y, 0.1f, 49f);
            cams.CloseWatchScene();
            Assert.True(cams.m_camSmoothFollow.enabled);
        }

        [Fact]
        public void CameraHelpersPlaceTheViews()
        {
            Boot();
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            Transform follow = CamCarControl.Instance.m_camSmoothFollow.transform;
            // After ninety steps the follow camera is expected near z = -10 and between 5 and 6.01
            // high.
            Host.Step(90);
            Assert.InRange(follow.position.z, -10.1f, -9.9f);
            Assert.InRange(follow.position.y, 5f, 6.01f);

            // The main camera culls layers nearer on a medium graphics-memory device (512 MB here).
            var mainGo = new GameObject("Main") { tag = "MainCamera" };
            Camera main = mainGo.AddComponent<Camera>();
            main.orthographic = true;
            main.orthographicSize = 1f;
            CamLayerCullDistance cull = mainGo.AddComponent<CamLayerCullDistance>();
            // Reset is called by hand, as the cull component is only added here, and layer 7's
            // cull distance is later expected to be 450.
            cull.Reset();
            var sign = new GameObject("Sign").AddComponent<LookAtCameraYRotationOnly>();
            // The camera is turned to yaw 40, and the sign is expected to face it with the same
            // yaw.
            mainGo.transform.eulerAngles = new Vector3(0f, 40f, 0f);

            // A picture-in-picture camera framed by two markers on an 800x800 screen.
            Host.SetScreenSize(800, 800);
            var pipGo = new GameObject("Pip");
            // The viewport object stays inactive until both markers are placed, so it starts with
            // them set.
            pipGo.SetActive(false);
            UIViewport viewport = pipGo.AddComponent<UIViewport>();
            viewport.topLeft = DriveRig.Child(new GameObject("TL"), "m", Vector3.zero);
            viewport.topLeft.position = mainGo.transform.TransformPoint(new Vector3(-0.5f, 0.5f, 1f));
            viewport.bottomRight = DriveRig.Child(new GameObject("BR"), "m", Vector3.zero);
            viewport.bottomRight.position = mainGo.transform.TransformPoint(new Vector3(0.5f, -0.5f, 1f));
            pipGo.SetActive(true);
            Host.Step(60);

            Assert.Equal(450f, main.layerCullDistances[7], 3);
            Rect rect = pipGo.GetComponent<Camera>().rect;
            // The four rect values are compared with a tolerance of 0.001, not for exact equality.
            Assert.Equal(new[] { 0.25f, 0.25f, 0.5f, 0.5f }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => Mathf.Abs(a - b) < 0.001f);
            Assert.Equal(0.5f, pipGo.GetComponent<Camera>().orthographicSize, 3);
            Assert.InRange(sign.transform.eulerAngles.y, 39.9f, 40.1f);
        }
    }
}
