// Tests of the traffic: AICarManager bringing cars around the player and taking them back, cars
// following their waypoints and crossings, stopping, overtaking, traffic lights and accidents.
// The navigation stand-in does not move a car, so Drive puts a car where its agent was sent.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TrafficTests : GameTest
    {
        /// <summary>
        /// Layer index of the traffic cars, given to each prefab body.
        /// </summary>
        private static readonly int AICar = LayerMask.NameToLayer("AICar");

        /// <summary>
        /// A plain child object under the parent, with the listed components added in order.
        /// </summary>
        private static Transform Child(Transform parent, string name, params System.Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            foreach (System.Type type in components) go.AddComponent(type);
            return go.transform;
        }

        /// <summary>The traffic car prefabs as Resources hands them out: body, agent, four wheels,
        /// a front trigger and a renderer that reports its visibility.</summary>
        internal static void BuildAICarPrefabs()
        {
            foreach (string path in ResourcesManage.path_PerfabAICars)
            {
                var car = (CarAIController)Resources.Load(path, typeof(CarAIController));
                GameObject go = car.gameObject;
                // The NavMeshAgent check keeps the body collider, rigidbody, agent and visual
                // components single on a prefab that was already dressed by an earlier call.
                if (go.GetComponent<NavMeshAgent>() == null)
                {
                    go.layer = AICar;
                    go.AddComponent<BoxCollider>();
                    go.AddComponent<Rigidbody>();
                    go.AddComponent<NavMeshAgent>();
                    go.AddComponent<CarAIVisualShow>();
                }
                var show = go.GetComponent<CarAIVisualShow>();
                // The front wheels get a pivot with the mesh below it, so steering turns the
                // pivot. The rear meshes sit straight under the car, so they can only spin. The
                // wheel test relies on this split.
                show.parent_mesh_wheelFL = Child(go.transform, "FL");
                show.parent_mesh_wheelFR = Child(go.transform, "FR");
                show.mesh_wheelFL = Child(show.parent_mesh_wheelFL, "MeshFL", typeof(MeshRenderer));
                show.mesh_wheelFR = Child(show.parent_mesh_wheelFR, "MeshFR", typeof(MeshRenderer));
                show.mesh_wheelBL = Child(go.transform, "MeshBL", typeof(MeshRenderer));
                show.mesh_wheelBR = Child(go.transform, "MeshBR", typeof(MeshRenderer));
                // Trigger is the forward detector that the tests address through Trigger(car) to
                // simulate what a car runs into.
                Child(go.transform, "Trigger", typeof(BoxCollider), typeof(CarAITriggerForwardPark));
                // The body renderer's visibility component reports to its own car. The
                // safe-driving test sends OnBecameInvisible to this object.
                Child(go.transform, "Body", typeof(MeshRenderer), typeof(CarAIDetectVisible)).GetComponent<CarAIDetectVisible>().m_carAICtrl = car;
            }
        }

        /// <summary>A waypoint set from start, one waypoint each step, facing along the steps.</summary>
        internal static AIPathPoints Path(string name, Vector3 start, Vector3 step, int count, Transform parent = null)
        {
            // Point i is placed at start plus step times i, facing along step. For example, start
            // (100, 0, 0), step (20, 0, 0) and count 6 give x 100 to 200. A null parent leaves the
            // set at the scene root.
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            var path = go.AddComponent<AIPathPoints>();
            path.pathName = name;
            for (int i = 0; i < count; i++)
            {
                Transform point = Child(go.transform, "Point_" + i);
                point.position = start + step * i;
                point.forward = step.normalized;
                path.list_Points.Add(point.gameObject);
                path.list_PointPositions.Add(point.position);
            }
            path.pathPointCount = count;
            return path;
        }

        /// <summary>The player car of the driving rig, with a body collider.</summary>
        private static CarControl Player(Vector3 position)
        {
            // The box collider lets the player be passed as the other collider of trigger and
            // collision messages.
            DriveRig.NewCommonSetting();
            CarControl car = DriveRig.NewCar();
            car.transform.position = position;
            car.gameObject.AddComponent<BoxCollider>();
            return car;
        }

        /// <summary>A manager in the main game with traffic, born between the given distances.</summary>
        private static AICarManager Manager(CarControl player, int count, float minDistance, float maxDistance)
        {
            // Every manager here starts in the main game with traffic mode. A null player leaves
            // the car to be handed over when the drive starts.
            GlobalData.SetGameLevelType(GameLevelType.MainGame);
            GlobalData.CurrentSceneAIType = SceneAIType.TrafficMode;
            BuildAICarPrefabs();
            var manager = new GameObject("AICarManager").AddComponent<AICarManager>();
            manager.maxAICarCount = count;
            manager.minBirthDistance = minDistance;
            manager.maxBirthDistance = maxDistance;
            if (player != null) manager.setPlayerCar(player);
            return manager;
        }

        /// <summary>
        /// Only active cars are found, so a car taken back into the pool drops out of the result.
        /// </summary>
        private static CarAIController[] Cars() { return Object.FindObjectsOfType<CarAIController>(); }

        /// <summary>One car born at the waypoint 100 units away, then one at the waypoint 120 away.</summary>
        private static CarAIController[] TwoCars(AICarManager manager)
        {
            // With the player at the origin and waypoints every 20 from x 100, the first window of
            // 99 to 101 can only use the waypoint at 100. The second window of 119 to 121 can only
            // use the one at 120. Sorting by x puts the rear car first.
            manager.maxAICarCount = 1;
            manager.minBirthDistance = 99;
            manager.maxBirthDistance = 101;
            Host.Step(2, 0.05f);
            manager.maxAICarCount = 2;
            manager.minBirthDistance = 119;
            manager.maxBirthDistance = 121;
            Host.Step(2, 0.05f);
            return Cars().OrderBy(c => c.transform.position.x).ToArray();
        }

        private static Transform Trigger(CarAIController car) { return car.transform.Find("Trigger"); }

        /// <summary>Does the engine's part: the agent carries the car to where it was sent.</summary>
        private static void Drive(CarAIController car)
        {
            // The navigation here does not move cars, so the car is put at its agent's
            // destination, and one 0.05-second frame lets it notice the arrival.
            car.transform.position = car.navMeshAgent.destination;
            Host.Step(1, 0.05f);
        }

        [Fact]
        public void TrafficAppearsAndIsRecycledAroundThePlayer()
        {
            Boot();
            CarControl player = DriveRig.NewCar();
            Vector3 start = player.transform.position;
            // Thirty-one waypoints, 20 apart, reach 600 units from the start, which is far enough
            // to follow the player's later jump.
            Path("Road", start, new Vector3(20, 0, 0), 31);
            Manager(null, 3, 80, 200);

            // The drive starts with the scene's car and hands it to the traffic.
            Assert.Same(player, DriveRig.StartDrive().currentCarControl);
            Host.Step(5, 0.05f);
            CarAIController[] cars = Cars();
            Assert.Equal(3, cars.Length);
            Assert.All(cars, car => Assert.Same(player, car.m_PlayerCar));
            // The check allows 78 to 202, two units either side of the 80 to 200 birth window.
            Assert.All(cars, car => Assert.InRange(Vector3.Distance(car.transform.position, start), 78f, 202f));
            Assert.All(cars, car => Assert.Equal(FSMStateID.Running, car.CurrentStateID));

            // The engine turns the wheels by the agent's speed.
            cars[0].navMeshAgent.velocity = new Vector3(10, 0, 0);
            Host.Step(1, 0.05f);
            var show = cars[0].GetComponent<CarAIVisualShow>();
            Assert.NotEqual(Quaternion.identity, show.mesh_wheelFL.rotation);
            Assert.NotEqual(Quaternion.identity, show.mesh_wheelBR.rotation);

            // The player drives off: the cars left behind are taken back and come again near him.
            player.transform.position = start + new Vector3(600, 0, 0);
            Host.Step(6, 0.05f);
            CarAIController[] again = Cars();
            Assert.Equal(3, again.Length);
            Assert.Empty(again.Except(cars));
            Assert.All(again, car => Assert.InRange(Vector3.Distance(car.transform.position, player.transform.position), 78f, 202f));
        }

        [Fact]
        public void ACarTurnsItsFrontWheelsTowardItsTargetAndNotItsRearOnes()
        {
            // The road runs along x, so the only car is born at the waypoint at x 100, 100 units
            // from the player.
            Path("Road", new Vector3(100, 0, 0), new Vector3(20, 0, 0), 10);
            Manager(Player(Vector3.zero), 1, 99, 101);
            Host.Step(2, 0.05f);
            CarAIController car = Assert.Single(Cars());
            var show = car.GetComponent<CarAIVisualShow>();
            car.navMeshAgent.velocity = new Vector3(10, 0, 0);

            // Left of the road the target lies to its right, and right of the road to its left.
            foreach (float side in new[] { 20f, -30f })
            {
                // The car faces plus x, so its right points toward minus z. At z 20 the road lies
                // to its right, giving a positive dot product. At z minus 30 it lies to its left,
                // giving a negative one. A rear wheel's right staying perpendicular to the car's
                // forward shows it is not steered.
                car.transform.position = new Vector3(100, 1.2f, side);
                Host.Step(10, 0.05f);
                Assert.Equal(System.Math.Sign(side), System.Math.Sign(Vector3.Dot(show.parent_mesh_wheelFL.forward, car.transform.right)));
                Assert.Equal(0f, Vector3.Dot(show.mesh_wheelBL.right, car.transform.forward), 3);
            }
        }

        [Fact]
        public void SafeDrivingTrafficLeavesOnlyOffScreenAndOtherModesHaveNone()
        {
            AIPathPoints road = Path("Course", Vector3.zero, new Vector3(20, 0, 0), 11);
            CarControl player = Player(Vector3.zero);
            // With the player at the origin and waypoints every 20, the 55 to 65 window only fits
            // the waypoint at 60.
            AICarManager manager = Manager(player, 3, 55, 65);

            // Free mode: no traffic.
            GlobalData.CurrentSceneAIType = SceneAIType.FreeMode;
            Host.Step(3, 0.05f);
            Assert.Empty(Cars());

            // A safe-driving game without traffic settings has none either.
            GlobalData.SetGameLevelType(GameLevelType.SafeDriving);
            Host.Step(3, 0.05f);
            Assert.Empty(Cars());

            // Giving the manager safe-driving settings with one road and one car is what lets
            // traffic appear in this level type.
            var settings = new GameObject("SafeDriving").AddComponent<AISafeDriving>();
            settings.list_AIPathPoints = new[] { road };
            settings.maxAICarCount = 1;
            manager.setAISafeDriving(settings);
            Host.Step(3, 0.05f);
            CarAIController car = Assert.Single(Cars());

            // 60 units away but still on screen: it stays until the camera loses it.
            Host.Step(3, 0.05f);
            Assert.True(car.gameObject.activeSelf);
            // A minimum of 500 puts the car's 60 units outside the birth range. It stays until its
            // body reports being invisible, and only then is it taken back. Lowering the minimum
            // again brings back the same pooled car.
            manager.minBirthDistance = 500;
            Host.Send(car.transform.Find("Body").gameObject, "OnBecameInvisible");
            Host.Step(2, 0.05f);
            Assert.False(car.gameObject.activeSelf);
            manager.minBirthDistance = 55;
            Host.Step(1, 0.05f);
            Assert.Same(car, Assert.Single(Cars()));

            // Starting a small game takes every car back at once.
            manager.recycleAll();
            Assert.Empty(Cars());
            Assert.Equal(FSMStateID.Destroy, car.CurrentStateID);
            // The level type and AI mode are static and are put back to the main game's values at
            // the end.
            GlobalData.SetGameLevelType(GameLevelType.MainGame);
            GlobalData.CurrentSceneAIType = SceneAIType.TrafficMode;
        }

        [Fact]
        public void CarFollowsItsPathAndTakesARandomExitAtACrossing()
        {
            // A fixed seed makes the random exit choice the same on every run.
            Random.InitState(8);
            AIPathPoints road = Path("Road", new Vector3(100, 0, 0), new Vector3(20, 0, 0), 6);
            var crossing = new GameObject("Crossing");
            // Exit1 and Exit3 leave north and south from beside x 220. Exit4 goes on east. Exit2
            // starts at x 200 heading west, back along the road.
            AIPathPoints north = Path("Exit1", new Vector3(220, 0, 20), new Vector3(0, 0, 20), 5, crossing.transform);
            Path("Exit2", new Vector3(200, 0, 0), new Vector3(-20, 0, 0), 5, crossing.transform);
            AIPathPoints south = Path("Exit3", new Vector3(220, 0, -20), new Vector3(0, 0, -20), 5, crossing.transform);
            AIPathPoints east = Path("Exit4", new Vector3(240, 0, 0), new Vector3(20, 0, 0), 5, crossing.transform);
            var detectors = Enumerable.Range(1, 4).Select(i => Child(crossing.transform, "Enter" + i, typeof(BoxCollider), typeof(AICrossingDetectAIEnter))).ToArray();
            foreach (Transform detector in detectors) detector.gameObject.tag = TagManage.CrossingDetect;
            crossing.AddComponent<AICrossing>();
            Manager(Player(Vector3.zero), 2, 99, 101);

            Host.Step(3, 0.05f);
            CarAIController[] cars = Cars();
            Assert.Equal(2, cars.Length);
            foreach (CarAIController car in cars)
            {
                Assert.Same(road, car.aiPathPoints);
                // A new car at the first waypoint heads for index 1. Only the x of the agent's
                // last path corner is compared, because the corner may sit beside the waypoint.
                Assert.Equal(1, car.nextIndexAIPoints);
                // The agent keeps the path to a point beside the next waypoint.
                Assert.Equal(road.list_PointPositions[1].x, car.navMeshAgent.path.corners.Last().x, 3);
                Drive(car);
                Assert.Equal(1, car.currentIndexAIPoints);
                Assert.Equal(2, car.nextIndexAIPoints);

                // Entering from the west (entry 2), the car never turns back to the west exit.
                Host.Send(Trigger(car).gameObject, "OnTriggerEnter", detectors[1].GetComponent<BoxCollider>());
                AIPathPoints exit = car.nextAIPathPoints;
                Assert.Contains(exit, new[] { north, south, east });
                for (int i = 0; i < 4 && car.aiPathPoints == road; i++) Drive(car);
                Assert.Same(exit, car.aiPathPoints);
                Assert.Null(car.nextAIPathPoints);
            }
        }

        [Fact]
        public void CrossingNeverSendsACarBackTheWayItCame()
        {
            var crossing = new GameObject("Crossing");
            // Four two-point exits and four entry markers with no collider are enough for
            // AICrossing to collect them.
            for (int i = 1; i <= 4; i++) Path("Exit" + i, new Vector3(i * 50, 0, 0), Vector3.forward, 2, crossing.transform);
            for (int i = 1; i <= 4; i++) Child(crossing.transform, "Enter" + i, typeof(AICrossingDetectAIEnter));
            var aiCrossing = crossing.AddComponent<AICrossing>();

            // Entry markers are numbered 1 to 4 in child order. Sixty draws for entry 3 must never
            // give Exit3 and must give each of the other three.
            Assert.Equal(new[] { 1, 2, 3, 4 }, aiCrossing.list_detectAIEnters.Select(d => d.crossingDetectID));
            bool outside = false;
            var taken = Enumerable.Range(0, 60).Select(i => aiCrossing.GetAIPathPoints(ref outside, 3).pathName).Distinct().ToArray();
            Assert.DoesNotContain("Exit3", taken);
            Assert.Equal(3, taken.Length);
        }

        [Fact]
        public void CarStopsBehindThePlayerAndAStoppedCarAndOvertakesARunningOne()
        {
            Path("Road", new Vector3(100, 0, 0), new Vector3(20, 0, 0), 10);
            CarAIController[] cars = TwoCars(Manager(Player(Vector3.zero), 2, 99, 121));
            CarAIController rear = cars[0], front = cars[1];
            Collider player = Object.FindObjectOfType<CarControl>().GetComponent<Collider>();

            // The player cuts in: the rear car brakes to a stop over TimeParking, then goes on.
            rear.navMeshAgent.velocity = new Vector3(10, 0, 0);
            Host.Send(Trigger(rear).gameObject, "OnTriggerEnter", player);
            Host.Step(1, 0.05f);
            Assert.Equal(FSMStateID.Parking, rear.CurrentStateID);
            Host.Step(40, 0.05f);
            Assert.Equal(Vector3.zero, rear.m_rigidbody.velocity);
            Assert.Equal(FSMStateID.Parking, rear.CurrentStateID);
            Host.Send(Trigger(rear).gameObject, "OnTriggerExit", player);
            Host.Step(1, 0.05f);
            Assert.Equal(FSMStateID.Running, rear.CurrentStateID);
            Assert.True(rear.navMeshAgent.updatePosition);

            // A car ahead that has stopped: wait behind it.
            Host.Send(Trigger(front).gameObject, "OnTriggerEnter", player);
            Host.Step(1, 0.05f);
            Host.Send(Trigger(rear).gameObject, "OnTriggerEnter", front.GetComponent<Collider>());
            Host.Step(1, 0.05f);
            Assert.Equal(FSMStateID.Parking, rear.CurrentStateID);
            Host.Send(Trigger(front).gameObject, "OnTriggerExit", player);
            Host.Send(Trigger(rear).gameObject, "OnTriggerExit", front.GetComponent<Collider>());
            Host.Step(1, 0.05f);
            Assert.Equal(FSMStateID.Running, front.CurrentStateID);
            Assert.Equal(FSMStateID.Running, rear.CurrentStateID);

            // A slower car ahead that runs: pass it on its left and go on ahead of it.
            rear.speed = 11f;
            Host.Send(Trigger(rear).gameObject, "OnTriggerEnter", front.GetComponent<Collider>());
            Host.Step(1, 0.05f);
            Assert.Equal(FSMStateID.OverTaking, rear.CurrentStateID);
            Host.Step(10, 0.05f);
            // Pulling out to the left, it loses the car ahead from its trigger.
            Host.Send(Trigger(rear).gameObject, "OnTriggerExit", front.GetComponent<Collider>());
            for (int i = 0; i < 200 && rear.CurrentStateID == FSMStateID.OverTaking; i++) Host.Step(1, 0.05f);
            Assert.Equal(FSMStateID.Running, rear.CurrentStateID);
            Assert.True(rear.transform.position.x > front.transform.position.x + 10f);
            // Its waypoints follow it to the segment past the car it overtook.
            Assert.Equal(1, rear.currentIndexAIPoints);
            Assert.Equal(2, rear.nextIndexAIPoints);
        }

        [Fact]
        public void OutsideTheMainGameAFasterCarSlowsBehindInsteadOfOvertaking()
        {
            AIPathPoints road = Path("Road", new Vector3(100, 0, 0), new Vector3(20, 0, 0), 10);
            AICarManager manager = Manager(Player(Vector3.zero), 2, 99, 121);
            CarAIController[] cars = TwoCars(manager);
            CarAIController rear = cars[0], front = cars[1];
            // Switching to safe driving with settings for the same road takes away overtaking.
            GlobalData.SetGameLevelType(GameLevelType.SafeDriving);
            var settings = new GameObject("SafeDriving").AddComponent<AISafeDriving>();
            settings.list_AIPathPoints = new[] { road };
            settings.maxAICarCount = 2;
            manager.setAISafeDriving(settings);

            // The faster car must keep running behind at speed 8. One more second after that, it
            // is back at its own speed of 11.
            rear.speed = 11f;
            Host.Send(Trigger(rear).gameObject, "OnTriggerEnter", front.GetComponent<Collider>());
            Host.Step(2, 0.05f);
            Assert.Equal(FSMStateID.Running, rear.CurrentStateID);
            Assert.Equal(8f, rear.navMeshAgent.speed, 3);
            Assert.True(rear.transform.position.x < front.transform.position.x);
            Host.Step(20, 0.05f);
            Assert.Equal(11f, rear.navMeshAgent.speed, 3);
            // The main game is put back because the level type is static.
            GlobalData.SetGameLevelType(GameLevelType.MainGame);
        }

        private static TrafficLight Light(Transform parent, Vector3 position)
        {
            // The tagged light collider is what a car's trigger meets. Place is a separate
            // transform at the same spot, stored as thisCollider.
            Transform light = Child(parent, "Light", typeof(BoxCollider));
            light.gameObject.tag = "TrafficLight";
            light.position = position;
            var trafficLight = light.gameObject.AddComponent<TrafficLight>();
            trafficLight.lightRed = Child(light, "Red");
            trafficLight.lightGreen = Child(light, "Green");
            trafficLight.thisCollider = Child(parent, "Place");
            trafficLight.thisCollider.position = position;
            return trafficLight;
        }

        [Fact]
        public void TrafficLightsCycleAndOpenTheRoad()
        {
            Path("Road", new Vector3(100, 0, 0), new Vector3(20, 0, 0), 10);
            CarAIController[] cars = TwoCars(Manager(Player(Vector3.zero), 2, 99, 121));
            var crossing = new GameObject("Lights");
            TrafficLight[] lights = Enumerable.Range(0, 4).Select(i => Light(crossing.transform, new Vector3(150, 0, i))).ToArray();
            var control = crossing.AddComponent<TrafficLightsControl>();
            control.trafficLights = lights;

            // After half a second, lights 0 and 2 are on and 1 and 3 are off. Only open lights
            // show green. An open light's object is expected at y 20 and a closed one at y 0.
            Host.Step(1, 0.5f);
            Assert.Equal(new[] { RoadCurrentState.ON, RoadCurrentState.OFF, RoadCurrentState.ON, RoadCurrentState.OFF }, lights.Select(l => l.roadCurrentState));
            Assert.True(lights[0].lightGreen.gameObject.activeSelf);
            Assert.False(lights[1].lightGreen.gameObject.activeSelf);
            Assert.Equal(20f, lights[0].transform.position.y);
            Assert.Equal(0f, lights[1].transform.position.y);

            // Both cars meet the closed light and wait at it, the first one twice.
            foreach (CarAIController car in cars) Host.Send(Trigger(car).gameObject, "OnTriggerEnter", lights[1].GetComponent<Collider>());
            // The rear car meets the closed light twice, but only two waiters are registered, one
            // per car.
            Host.Send(Trigger(cars[0]).gameObject, "OnTriggerEnter", lights[1].GetComponent<Collider>());
            Host.Step(1, 0.5f);
            Assert.All(cars, car => Assert.Equal(FSMStateID.Parking, car.CurrentStateID));
            Assert.Equal(2, lights[1].OnOpenRoad.GetInvocationList().Length);

            // After the horizontal time the vertical roads open and the cars drive on.
            Host.Step(60, 0.5f);
            Assert.All(cars, car => Assert.Equal(FSMStateID.Running, car.CurrentStateID));
            Assert.Equal(new[] { RoadCurrentState.OFF, RoadCurrentState.ON, RoadCurrentState.OFF, RoadCurrentState.ON }, lights.Select(l => l.roadCurrentState));
            Assert.Null(lights[1].OnOpenRoad);

            // After both times the cycle starts again.
            Host.Step(42, 0.5f);
            Assert.Equal(RoadCurrentState.ON, lights[0].roadCurrentState);

            // A car taken back while it waits no longer waits for that light.
            Host.Send(Trigger(cars[0]).gameObject, "OnTriggerEnter", lights[1].GetComponent<Collider>());
            Object.FindObjectOfType<AICarManager>().recycleAll();
            Assert.Null(lights[1].OnOpenRoad);
        }

        [Fact]
        public void ThreeWayLightsOpenOneRoadAtATime()
        {
            var crossing = new GameObject("Lights");
            TrafficLight[] lights = Enumerable.Range(0, 3).Select(i => Light(crossing.transform, new Vector3(0, 0, i))).ToArray();
            var control = crossing.AddComponent<TrafficLightsControl>();
            control.trafficLights = lights;
            control.trafficLightType = TrafficLightsControl.TrafficLightType.ThreeWay;

            // Lists the indices of the lights whose road is open.
            int[] Open() { return Enumerable.Range(0, 3).Where(i => lights[i].roadCurrentState == RoadCurrentState.ON).ToArray(); }
            // With one-second steps, only road 0 is open at 1 second, only road 1 at 21 seconds
            // and only road 2 at 36 seconds.
            Host.Step(1, 1f);
            Assert.Equal(new[] { 0 }, Open());
            Host.Step(20, 1f);
            Assert.Equal(new[] { 1 }, Open());
            Host.Step(15, 1f);
            Assert.Equal(new[] { 2 }, Open());
        }

        [Fact]
        public void AfterAnAccidentACarWaitsForRescueAndRejoinsItsPath()
        {
            Path("Road", new Vector3(100, 0, 0), new Vector3(20, 0, 0), 10);
            // The navigation area spans x 80 to 320 and z minus 10 to 10, so z 30 lies off it.
            Host.SetNavMesh(new Bounds(new Vector3(200, 0, 0), new Vector3(240, 10, 20)));
            CarAIController car = TwoCars(Manager(Player(Vector3.zero), 2, 99, 121))[0];
            var hit = new Collision { collider = Object.FindObjectOfType<CarControl>().GetComponent<Collider>() };

            // The player rams it off the road: while he stays in contact it does not count down.
            Host.Send(car.gameObject, "OnCollisionEnter", hit);
            Host.Step(1, 0.05f);
            Assert.Equal(FSMStateID.InAccident, car.CurrentStateID);
            Assert.False(car.navMeshAgent.updatePosition);
            car.transform.position = new Vector3(160, 1.2f, 30);
            Host.Step(100, 0.05f);
            Assert.Equal(FSMStateID.InAccident, car.CurrentStateID);

            // He drives away: after TimeInAccident it finds no way back from off the road.
            Host.Send(car.gameObject, "OnCollisionExit", hit);
            Host.Step(65, 0.05f);
            Assert.Equal(FSMStateID.WaitForRescue, car.CurrentStateID);

            // After TimeWaitForRescue it is set back on its path and drives on.
            Host.Step(190, 0.05f);
            Assert.Equal(FSMStateID.WaitForRescue, car.CurrentStateID);
            Host.Step(15, 0.05f);
            Assert.Equal(FSMStateID.Running, car.CurrentStateID);
            Assert.Equal(new Vector3(140, 1.2f, 0), car.transform.position);
            Assert.Equal(1, car.currentIndexAIPoints);
            Assert.Equal(2, car.navMeshAgent.path.corners.Length);
        }
    }
}
