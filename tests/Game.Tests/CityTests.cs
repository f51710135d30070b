// Tests of the city's props: street props, boxes and trees that fall apart and come back, the sea
// and scene edges, the scenery scripts and the tools the scene is built with.
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Props are driven by sending engine messages through Host.Send and advancing time with
    /// Host.Step. Many scene objects here are built inactive, given their fields, then activated,
    /// so their start-up code sees the fields already set.
    /// </summary>
    public class CityTests : GameTest
    {
        /// <summary>A player car's body collider at a position, on the PlayerCar layer.</summary>
        private static BoxCollider PlayerCar(Vector3 position, string layer = "PlayerCar")
        {
            var car = new GameObject("PlayerCar");
            // The layer parameter lets a test make an AICar collider at the same spot, which the
            // props are expected to ignore.
            car.layer = LayerMask.NameToLayer(layer);
            car.transform.position = position;
            return car.AddComponent<BoxCollider>();
        }

        /// <summary>A contact of the given car collider, as the engine reports it.</summary>
        private static Collision Contact(Collider car) { return new Collision { collider = car }; }

        /// <summary>The scene's effect holder, built as the scene holds it.</summary>
        private static SenceEffectControl SceneEffects()
        {
            // Tests hand this holder their effect pools through fields such as m_treeEffectControl
            // and m_fireHydrantEffectControl.
            return new GameObject("SenceEffect").AddComponent<SenceEffectControl>();
        }

        /// <summary>A tree, or a tree sample, with a trunk and leaves whose mesh has uvs.</summary>
        private static GameObject Tree(string name, Transform parent, Vector3 position)
        {
            var tree = new GameObject(name);
            tree.transform.SetParent(parent);
            tree.transform.position = position;
            new GameObject("Trunk").transform.SetParent(tree.transform);
            var leaf = new GameObject("Leaf");
            leaf.transform.SetParent(tree.transform);
            // The leaf mesh has two uvs so a shaking copy has a uv[0] to offset; the tree test
            // reads uv[0].x on the copy and on a sample prefab.
            leaf.AddComponent<MeshFilter>().mesh = new Mesh { uv = new[] { Vector2.zero, Vector2.one } };
            return tree;
        }

        /// <summary>A street prop whose collider is a trigger until it is hit.</summary>
        private static GameObject Prop(string name, Transform parent, Vector3 position)
        {
            var prop = new GameObject(name);
            prop.transform.SetParent(parent);
            prop.transform.position = position;
            // Props start as triggers; a hit from a player car turns a prop solid, which the tests
            // check through isTrigger.
            prop.AddComponent<BoxCollider>().isTrigger = true;
            return prop;
        }

        [Fact]
        public void BoxesFallApartTogetherAndComeBackOnceTheCarIsFar()
        {
            // A BoxControl holds one BoxGroup with Box1X1 and Box2X2, each carrying a BoxDetect,
            // and AssignmenBoxGroup runs before the first step.
            var root = new GameObject("Boxes").AddComponent<BoxControl>();
            var group = new GameObject("Group").AddComponent<BoxGroup>();
            group.transform.SetParent(root.transform);
            GameObject small = Prop("Box1X1", group.transform, new Vector3(10, 0, 0));
            GameObject big = Prop("Box2X2", group.transform, new Vector3(12, 0, 0));
            small.AddComponent<BoxDetect>();
            big.AddComponent<BoxDetect>();
            root.AssignmenBoxGroup();
            Host.Step();

            // An AI car passes through without effect.
            Host.Send(small, "OnTriggerEnter", PlayerCar(new Vector3(10, 0, 0), "AICar"));
            Assert.Null(small.GetComponent<Rigidbody>());

            BoxCollider car = PlayerCar(new Vector3(10, 0, 0));
            // One hit on the small box loosens both boxes of the group: each gets a Rigidbody, of
            // mass 200 for Box1X1 and 1600 for Box2X2, and the big box's collider stops being a
            // trigger.
            Host.Send(small, "OnTriggerEnter", car);
            Assert.Equal(200, small.GetComponent<Rigidbody>().mass);
            Assert.Equal(1600, big.GetComponent<Rigidbody>().mass);
            Assert.False(big.GetComponent<Collider>().isTrigger);
            // A loose box does not report again.
            Host.Send(big, "OnTriggerEnter", car);
            Assert.Single(big.GetComponents<Rigidbody>());

            // The box is moved off its spot and 21 seconds pass with the car still at (10, 0, 0);
            // it stays loose, so time alone does not put it back.
            small.transform.position = new Vector3(15, 0, 3);
            Host.Step(21, 1f);
            Assert.NotNull(small.GetComponent<Rigidbody>());

            // With the car 200 units away, ten seconds are enough for both boxes to lose their
            // Rigidbody, the small one to return to (10, 0, 0) and its collider to become a
            // trigger again.
            car.transform.position = new Vector3(200, 0, 0);
            Host.Step(10, 1f);
            Assert.Null(small.GetComponent<Rigidbody>());
            Assert.Null(big.GetComponent<Rigidbody>());
            Assert.Equal(new Vector3(10, 0, 0), small.transform.position);
            Assert.True(small.GetComponent<Collider>().isTrigger);
        }

        [Fact]
        public void SceneryTurnsNightAndDayAndMovesItsProps()
        {
            // The skybox material is the one _DayNightControl blends, read through _Blend: 0 by
            // day, 1 by night.
            var sky = new Material(Shader.Find("Skybox"));
            var light = new GameObject("DayNight");
            // The day-night object stays inactive until its two-second stay times, transition
            // speed and skybox are set.
            light.SetActive(false);
            var dayNight = light.AddComponent<_DayNightControl>();
            dayNight.StayTimeDay = dayNight.StayTimeNight = 2;
            dayNight.TransitionSpeed = 500;
            dayNight.mat_Skybox = sky;
            light.SetActive(true);

            var lights = new GameObject("StreetLights");
            // Two StreetLightEffect children, each with a ParticleSystem and a half-second life,
            // are in place before StreetLightEffectControl is added and the object activated.
            lights.SetActive(false);
            var flashes = new StreetLightEffect[2];
            for (int i = 0; i < 2; i++)
            {
                flashes[i] = new GameObject("Flash" + i).AddComponent<StreetLightEffect>();
                flashes[i].transform.SetParent(lights.transform);
                flashes[i].partEmits = flashes[i].gameObject.AddComponent<ParticleSystem>();
                flashes[i].timeAlive = 0.5f;
            }
            var streetLights = lights.AddComponent<StreetLightEffectControl>();
            lights.SetActive(true);

            // The wheel keeps its own settings; the boat moves at speed 2 with a five-second
            // duration, and the water scrolls along X at flowSpeedX 10.
            var wheel = new GameObject("Wheel").AddComponent<RotateSelf>();
            var boat = new GameObject("Boat").AddComponent<BoatMove>();
            boat.speed = 2;
            boat.durationTime = 5;
            var water = new GameObject("Water");
            water.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Water"));
            var flow = water.AddComponent<RollFlowUV>();
            flow.rollFlowDirection = RollFlowUV.RollFlowDirection.X;
            flow.flowSpeedX = 10;

            Host.Step(1, 1f);
            Assert.Equal(_DayNightControl.SceneState.Day, dayNight.currentSceneState);
            // Play puts the first flash at the given point and starts its particles.
            streetLights.Play(new Vector3(5, 0, 5));
            StreetLightEffect shown = flashes[0];
            Assert.Equal(new Vector3(5, 0, 5), shown.transform.position);
            Assert.True(shown.partEmits.isPlaying);

            // After two one-second steps the wheel stands at 120 degrees, the boat at z = 4 (speed
            // 2 for 2 seconds), the water offset at 0.2, that is 0.1 per second at flowSpeedX 10,
            // and the half-second flash is hidden again, while the sky is still day with _Blend 0.
            Host.Step(1, 1f);
            Assert.Equal(_DayNightControl.SceneState.Day, dayNight.currentSceneState);
            Assert.Equal(0f, sky.GetFloat("_Blend"));
            Assert.Equal(120f, wheel.transform.eulerAngles.y, 2);
            Assert.Equal(4f, boat.transform.position.z, 3);
            Assert.Equal(0.2f, water.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 3);
            Assert.False(shown.gameObject.activeSelf);

            // At three seconds the blend is halfway, and by six it is night with _Blend at 1.
            Host.Step(1, 1f);
            Assert.Equal(0.5f, sky.GetFloat("_Blend"), 3);
            Host.Step(3, 1f);
            Assert.Equal(_DayNightControl.SceneState.Night, dayNight.currentSceneState);
            Assert.Equal(1f, sky.GetFloat("_Blend"));
            // At nine seconds the boat is at z = 6, not the 18 it would reach at speed 2 without
            // turning.
            Host.Step(3, 1f);
            // The boat turned back after five seconds.
            Assert.Equal(6f, boat.transform.position.z, 3);
            // Two seconds later it is day again and _Blend is back to 0.
            Host.Step(2, 1f);
            Assert.Equal(_DayNightControl.SceneState.Day, dayNight.currentSceneState);
            Assert.Equal(0f, sky.GetFloat("_Blend"));
        }

        [Fact]
        public void BatchToolsCloneColliderAndLayerEveryHandle()
        {
            // Two lamps, each with a BatchHandle and a child named Base, sit under one
            // BatchHandleControl, with Bulb as the object to clone.
            var street = new GameObject("Street").AddComponent<BatchHandleControl>();
            var bases = new Transform[2];
            for (int i = 0; i < 2; i++)
            {
                var lamp = new GameObject("Lamp" + i);
                lamp.transform.SetParent(street.transform);
                lamp.AddComponent<BatchHandle>();
                bases[i] = new GameObject("Base").transform;
                bases[i].SetParent(lamp.transform);
            }
            street.obj_Child = new GameObject("Bulb");

            // A parent name that no handle has changes nothing.
            street.parentName = "Top";
            // parentName picks the child under each handle to work on; no handle has a Top child,
            // so nothing is cloned.
            street.SetCloneToChild();
            Assert.Equal(0, bases[0].childCount);

            // With every name set to Base, each Base gets a Bulb(Clone) child, a BoxCollider and
            // the Ground layer.
            street.parentName = street.boxColliderName = street.strLayerObject = "Base";
            street.SetCloneToChild();
            street.SetAddBoxCollider();
            street.SetLayer();
            foreach (Transform b in bases)
            {
                Assert.Equal("Bulb(Clone)", b.GetChild(0).name);
                Assert.NotNull(b.GetComponent<BoxCollider>());
                Assert.Equal(LayerMask.NameToLayer("Ground"), b.gameObject.layer);
            }

            // DeleteToChild and DeleteBoxCollider undo the clone and the collider, checked here on
            // the second lamp.
            street.DeleteToChild();
            street.DeleteBoxCollider();
            Assert.Equal(0, bases[1].childCount);
            Assert.Null(bases[1].GetComponent<BoxCollider>());
        }

        [Fact]
        public void ATreeHitByThePlayerCarShakesThenStandsAgain()
        {
            // The tree-effect pool is configured while inactive, with a TreeEffect prefab holding
            // a leaf-drop object and two TreeSample prefabs.
            SenceEffectControl effects = SceneEffects();
            var pool = new GameObject("TreeEffects");
            pool.SetActive(false);
            var treeEffects = pool.AddComponent<TreeEffectControl>();
            var effectPrefab = new GameObject("TreeEffect");
            effectPrefab.SetActive(false);
            treeEffects.prefabTreeEffect = effectPrefab.AddComponent<TreeEffect>();
            treeEffects.prefabTreeEffect.leafDropEffect = new GameObject("LeafDrop");
            treeEffects.prefabTreeSamples = new TreeSample[2];
            for (int i = 0; i < 2; i++)
            {
                // Samples are made at the scene root, outside the pool, so any TreeSample found
                // under the pool later is a copy; sample 0 has no trunk.
                TreeSample sample = Tree("Sample" + i, null, Vector3.zero).AddComponent<TreeSample>();
                sample.treeType = (TreeType)i;
                sample.treeLeaf = sample.transform.Find("Leaf");
                sample.treeTrunk = i == 0 ? null : sample.transform.Find("Trunk");   // the pine's has none
            }
            treeEffects.prefabTreeSamples[0] = GameObject.Find("Sample0").GetComponent<TreeSample>();
            treeEffects.prefabTreeSamples[1] = GameObject.Find("Sample1").GetComponent<TreeSample>();
            pool.SetActive(true);
            effects.m_treeEffectControl = treeEffects;

            // The park finds its trees' parts by the Leaf and Trunk child names; the oak is set to
            // Tree02 and the pine keeps the default type, and GetCrashTree and AssignmenTree run
            // before the first step.
            var park = new GameObject("Park").AddComponent<CrashTreeControl>();
            park.treeLeafName = "Leaf";
            park.treeTrunkName = "Trunk";
            GameObject oak = Tree("Oak", park.transform, new Vector3(30, 0, 0));
            oak.AddComponent<CrashTree>().treeType = TreeType.Tree02;
            Tree("Pine", park.transform, new Vector3(40, 0, 0)).AddComponent<CrashTree>();
            park.GetCrashTree();
            park.AssignmenTree();
            Host.Step();

            // A contact from an AI car leaves the oak's leaves showing.
            Host.Send(oak, "OnCollisionEnter", Contact(PlayerCar(oak.transform.position, "AICar")));
            Assert.True(oak.transform.Find("Leaf").gameObject.activeSelf);

            BoxCollider car = PlayerCar(oak.transform.position);
            // Two player-car contacts hide the oak's trunk and leaves and place one Tree02 sample
            // copy at the oak's position; the second contact adds no second copy.
            Host.Send(oak, "OnCollisionEnter", Contact(car));
            Host.Send(oak, "OnCollisionEnter", Contact(car));
            Assert.False(oak.transform.Find("Trunk").gameObject.activeSelf);
            Assert.False(oak.transform.Find("Leaf").gameObject.activeSelf);
            TreeSample shaking = pool.GetComponentInChildren<TreeSample>();
            Assert.Equal(TreeType.Tree02, shaking.treeType);
            Assert.Equal(new Vector3(30, 0, 0), shaking.transform.position);
            Assert.Single(pool.GetComponentsInChildren<TreeSample>());

            // Six quarter-second steps are 1.5 seconds of shaking, at which the copy's leaf
            // uv[0].x reads 0.03.
            Host.Step(6, 0.25f);
            Assert.Equal(0.03f, shaking.treeLeaf.GetComponent<MeshFilter>().mesh.uv[0].x, 4);
            // After nine more seconds the oak stands again, the copy is destroyed, which its bool
            // conversion reports as false, and a sample prefab's leaf uv is still zero, so only
            // the copy's mesh moved.
            Host.Step(9, 1f);
            Assert.True(oak.transform.Find("Trunk").gameObject.activeSelf);
            Assert.True(oak.transform.Find("Leaf").gameObject.activeSelf);
            Assert.False(shaking);
            Assert.Equal(Vector2.zero, GameObject.Find("Sample1").transform.Find("Leaf").GetComponent<MeshFilter>().mesh.uv[0]);

            GameObject pine = GameObject.Find("Pine");
            // A hit on the pine hides its leaves and puts the LeafDrop object at (40, 6, 0), 6
            // units above the pine.
            Host.Send(pine, "OnCollisionEnter", Contact(car));
            Assert.False(pine.transform.Find("Leaf").gameObject.activeSelf);
            Assert.Equal(new Vector3(40, 6, 0), GameObject.Find("LeafDrop").transform.position);
        }

        [Fact]
        public void SpriteSheetsStepAlongTheColumnsOfAOneRowSheet()
        {
            // Both sheets are four columns wide in one row, so a cell is 0.25 wide and spans the
            // full height; 20 steps of 0.1 seconds make 2 seconds.
            var sheet = new Material(Shader.Find("Sheet"));
            var flame = new GameObject("Flame").AddComponent<OffsetControlUV>();
            flame.material = sheet;
            flame.widthCountX = 4;
            var icon = new GameObject("Icon");
            // The icon stays inactive until its UITexture and column count are assigned.
            icon.SetActive(false);
            OffsetControlUV2D cells = icon.AddComponent<OffsetControlUV2D>();
            cells.uiTexture = icon.AddComponent<UITexture>();
            cells.widthCountX = 4;
            icon.SetActive(true);

            // After two seconds the material offset has x 0.5, the left edge of the third column,
            // and the UITexture's uvRect starts at 0.75, the fourth column.
            Host.Step(20, 0.1f);
            Assert.Equal(new Vector2(0.5f, 1f), sheet.GetTextureOffset("_MainTex"));
            Assert.Equal(new Rect(0.75f, 0f, 0.25f, 1f), cells.uiTexture.uvRect);
        }

        [Fact]
        public void CityTreesAreRemovedOnlyAtLowQuality()
        {
            // The cached quality is a private static, set by reflection so the test can choose it.
            FieldInfo cached = typeof(QuailtyManage).GetField("GMemoryQuality", BindingFlags.NonPublic | BindingFlags.Static);
            foreach (Quality quality in new[] { Quality.Medium, Quality.Low })
            {
                // Each pass builds an inactive block whose tree list is set before activation; at
                // Medium the tree survives and at Low it is destroyed, as the bool conversion of
                // the tree shows.
                cached.SetValue(null, quality);
                var block = new GameObject("Block");
                block.SetActive(false);
                var tree = new GameObject("Tree");
                tree.transform.SetParent(block.transform);
                block.AddComponent<City_Tree>().city_Trees = new[] { tree };
                block.SetActive(true);
                Assert.Equal(quality == Quality.Medium, (bool)tree);
            }
            // The cache is reset to Quality.NULL so the value chosen here does not stay in the
            // static for later tests.
            cached.SetValue(null, Quality.NULL);
        }

        /// <summary>The overlay effects the city's detectors show: the white flash and the water drops.</summary>
        private static UIEffect OverlayEffects()
        {
            // The UI camera gets both a Camera and a UICamera; the water overlay has
            // waterdropCount 2 with a Drop sprite as its drop and the water object itself as
            // bottom-left anchor, and the white flash starts hidden.
            var uiCamera = new GameObject("UICamera");
            uiCamera.AddComponent<Camera>();
            uiCamera.AddComponent<UICamera>();
            var water = new GameObject("Water");
            water.SetActive(false);
            UIEffectWater drops = water.AddComponent<UIEffectWater>();
            drops.waterdropCount = 2;
            drops.waterdrop = new GameObject("Drop");
            drops.waterdrop.AddComponent<UISprite>();
            drops.waterdrop.transform.SetParent(water.transform);
            drops.tram_BottomLeft = water.transform;
            var ui = new GameObject("UIEffect").AddComponent<UIEffect>();
            ui.uiEffectWater = drops;
            ui.uiEffectWhite = new GameObject("White");
            ui.uiEffectWhite.SetActive(false);
            return ui;
        }

        [Fact]
        public void AHitPropBreaksLooseCountsItsKindAndIsPutBackOnceTheCarIsFar()
        {
            // Sound is on so the spray and fountain sounds can be checked as playing.
            Boot();
            GameData.SetSoundState(true);
            // The hydrant and telegraph-pole detectors share the AchievementCheckControl's object,
            // all added while it is inactive.
            var checks = new GameObject("Achievements");
            checks.SetActive(false);
            checks.AddComponent<HitFireHydrant>();
            checks.AddComponent<HitTelegraphPole>();
            checks.AddComponent<AchievementCheckControl>();
            checks.SetActive(true);
            UIEffect overlay = OverlayEffects();
            SenceEffectControl effects = SceneEffects();
            // The hydrant effect pool uses Spray as its prefab with MaxFireHydrantEffectCount 2;
            // the fountain list has one position, (50, 0, 50).
            var pool = new GameObject("HydrantEffects");
            pool.SetActive(false);
            effects.m_fireHydrantEffectControl = pool.AddComponent<FireHydrantEffectControl>();
            var spray = new GameObject("Spray");
            spray.SetActive(false);
            FireHydrantEffect sprayEffect = spray.AddComponent<FireHydrantEffect>();
            sprayEffect.partEmit_up = spray.AddComponent<ParticleEmitter>();
            sprayEffect.partEmit_around = new GameObject("Around").AddComponent<ParticleEmitter>();
            effects.m_fireHydrantEffectControl.prefabFireHydrantEffect = sprayEffect;
            effects.m_fireHydrantEffectControl.MaxFireHydrantEffectCount = 2;
            pool.SetActive(true);
            var fountains = new GameObject("Fountains");
            fountains.SetActive(false);
            effects.m_fountainEffectCortrol = fountains.AddComponent<FountainEffectCortrol>();
            effects.m_fountainEffectCortrol.fountainEffectPositions = new[] { new Vector3(50, 0, 50) };
            // PlaySoundControl's spray source, a SceneTypeSetting with its default type and a
            // Sound_Scene supply the sounds the hit is checked against.
            var sound = new GameObject("PlaySoundControl").AddComponent<PlaySoundControl>();
            sound.sound_SceneSpray = new GameObject("Spray").AddComponent<AudioSource>();
            new GameObject("SceneType").AddComponent<SceneTypeSetting>();
            Transform sceneSound = new GameObject("SceneSound").AddComponent<Sound_Scene>().transform;

            // The street's CrashDetectControl gathers a fire hydrant and a street light, each a
            // trigger prop with a CrashDetect.
            var street = new GameObject("Street").AddComponent<CrashDetectControl>();
            GameObject hydrant = Prop("Hydrant", street.transform, new Vector3(0, 0, 20));
            hydrant.AddComponent<CrashDetect>().crashType = CrashType.FireHydrant;
            GameObject lamp = Prop("Lamp", street.transform, new Vector3(5, 0, 20));
            lamp.AddComponent<CrashDetect>().crashType = CrashType.StreetLight;
            street.GetCrashDetects();
            street.AssignmenCrashDetects();
            Host.Step();

            Host.Send(hydrant, "OnTriggerEnter", PlayerCar(hydrant.transform.position, "AICar"));
            Assert.Null(hydrant.GetComponent<Rigidbody>());

            BoxCollider car = PlayerCar(hydrant.transform.position);
            // Two hydrant reports and one lamp report come from the player car: the hydrant gets a
            // Rigidbody of mass 20 and the lamp turns solid, but each PlayerPrefs counter reaches
            // only 1, so the repeat hydrant hit is not counted; the street light counts under
            // HITTELEGRAPHPOLENUM.
            Host.Send(hydrant, "OnTriggerEnter", car);
            Host.Send(hydrant, "OnTriggerEnter", car);
            Host.Send(lamp, "OnTriggerEnter", car);
            Assert.Equal(20, hydrant.GetComponent<Rigidbody>().mass);
            Assert.False(lamp.GetComponent<Collider>().isTrigger);
            Assert.Equal(1, PlayerPrefs.GetInt("HITFIREHYDRANTNUM"));
            Assert.Equal(1, PlayerPrefs.GetInt("HITTELEGRAPHPOLENUM"));
            // The hit plays a spray copy at the hydrant with one particle from its upward emitter,
            // shows the water overlay and plays the spray sound at the hydrant; Sound_Scene's
            // Sound Fountain child sits at the fountain position and plays.
            FireHydrantEffect playing = pool.GetComponentInChildren<FireHydrantEffect>();
            Assert.Equal(new Vector3(0, 0, 20), playing.transform.position);
            Assert.Equal(1, playing.partEmit_up.particleCount);
            Assert.True(overlay.uiEffectWater.gameObject.activeSelf);
            Assert.True(sound.sound_SceneSpray.isPlaying);
            Assert.Equal(new Vector3(0, 0, 20), sound.sound_SceneSpray.transform.position);
            AudioSource fountainSound = sceneSound.Find("Sound Fountain").GetComponent<AudioSource>();
            Assert.Equal(new Vector3(50, 0, 50), fountainSound.transform.position);
            Assert.True(fountainSound.isPlaying);

            // As with the boxes, 21 seconds with the car near leave the hydrant loose while its
            // spray ends; once the car is 200 units off, ten seconds restore both props to
            // triggers without Rigidbodies, the hydrant back at (0, 0, 20).
            hydrant.transform.position = new Vector3(3, 0, 25);
            Host.Step(21, 1f);
            Assert.False(playing.gameObject.activeSelf);
            Assert.NotNull(hydrant.GetComponent<Rigidbody>());
            car.transform.position = new Vector3(0, 0, 200);
            Host.Step(10, 1f);
            Assert.Null(hydrant.GetComponent<Rigidbody>());
            Assert.Equal(new Vector3(0, 0, 20), hydrant.transform.position);
            Assert.True(hydrant.GetComponent<Collider>().isTrigger);
            Assert.Null(lamp.GetComponent<Rigidbody>());

            // Put back, the hydrant breaks again; a detector that is gone no longer counts.
            Object.Destroy(checks);
            Host.Send(hydrant, "OnTriggerEnter", car);
            Assert.NotNull(hydrant.GetComponent<Rigidbody>());
            Assert.Equal(1, PlayerPrefs.GetInt("HITFIREHYDRANTNUM"));

            // Sound off stops the city's sounds.
            GameData.SetSoundState(false);
            Assert.False(fountainSound.isPlaying);
            GameData.SetSoundState(true);
        }

        [Fact]
        public void HydrantSprayPlaysFifteenSecondsAfterAHit()
        {
            Boot();
            GameData.SetSoundState(true);
            OverlayEffects();
            SenceEffectControl effects = SceneEffects();
            var spray = new GameObject("Spray");
            spray.SetActive(false);
            FireHydrantEffect sprayEffect = spray.AddComponent<FireHydrantEffect>();
            sprayEffect.partEmit_up = spray.AddComponent<ParticleEmitter>();
            sprayEffect.partEmit_around = spray.AddComponent<ParticleEmitter>();
            var pool = new GameObject("HydrantEffects");
            pool.SetActive(false);
            effects.m_fireHydrantEffectControl = pool.AddComponent<FireHydrantEffectControl>();
            effects.m_fireHydrantEffectControl.prefabFireHydrantEffect = sprayEffect;
            pool.SetActive(true);
            var fountains = new GameObject("Fountains");
            fountains.SetActive(false);
            effects.m_fountainEffectCortrol = fountains.AddComponent<FountainEffectCortrol>();
            effects.m_fountainEffectCortrol.fountainEffectPositions = new[] { new Vector3(50, 0, 50) };
            new GameObject("PlaySoundControl").AddComponent<PlaySoundControl>().sound_SceneSpray = new GameObject("Spray").AddComponent<AudioSource>();
            new GameObject("SceneType").AddComponent<SceneTypeSetting>();
            Transform sceneSound = new GameObject("SceneSound").AddComponent<Sound_Scene>().transform;
            var street = new GameObject("Street").AddComponent<CrashDetectControl>();
            GameObject hydrant = Prop("Hydrant", street.transform, new Vector3(0, 0, 20));
            hydrant.AddComponent<CrashDetect>().crashType = CrashType.FireHydrant;
            street.GetCrashDetects();
            street.AssignmenCrashDetects();
            // Thirty steps pass first so the fire-hydrant sound is known to be silent before any
            // hit.
            Host.Step(30);
            AudioSource hydrantSound = sceneSound.Find("Sound FireHydrant").GetComponent<AudioSource>();
            Assert.False(hydrantSound.isPlaying);                         // no hydrant hit yet

            Host.Send(hydrant, "OnTriggerEnter", PlayerCar(hydrant.transform.position));
            // After the hit, the Sound FireHydrant source is playing at 14 seconds and stopped at
            // 16, so it runs out between the two.
            Host.Step(14, 1f);
            Assert.True(hydrantSound.isPlaying);
            Assert.Equal(new Vector3(0, 0, 20), hydrantSound.transform.position);
            Host.Step(2, 1f);
            Assert.False(hydrantSound.isPlaying);
        }

        [Fact]
        public void TheSeaPutsTheCarBackAndTheSceneEdgesTipOrSwitchScene()
        {
            Boot();
            GameData.SetSoundState(true);
            // DriveRig builds and starts the player's car; the tip overlay and the into-sea sound
            // are added to the shared overlay and sound control.
            CarControl car = DriveRig.NewCar();
            DriveRig.StartDrive();
            UIEffect overlay = OverlayEffects();
            var tip = new GameObject("Tip");
            tip.SetActive(false);
            overlay.uiEffectTip = tip.AddComponent<UIEffectTip>();
            overlay.uiEffectTip.lab_Info = tip.AddComponent<UILabel>();
            var sound = new GameObject("PlaySoundControl").AddComponent<PlaySoundControl>();
            sound.sound_UIIntoSea = new GameObject("IntoSea").AddComponent<AudioSource>();
            // Two reset points are added: (0, 1, 0), and (300, 1, 0) turned 90 degrees.
            var points = new GameObject("ResetPoints").AddComponent<IntoSeaResetPoint>();
            points.AddPoint();
            points.AddPoint();
            points.list_Points[0].position = new Vector3(0, 1, 0);
            points.list_Points[1].position = new Vector3(300, 1, 0);
            points.list_Points[1].eulerAngles = new Vector3(0, 90, 0);
            var sea = new GameObject("Sea");
            sea.AddComponent<DetectIntoSea>();
            sea.AddComponent<Sound_IntoSea>();
            var edge = new GameObject("Edge").AddComponent<DetectEnterScene>();
            // Activating the SceneTypeSetting writes its Seaport type into GlobalData.SceneType,
            // which the assertion checks before the first step.
            var sceneType = new GameObject("SceneType");
            sceneType.SetActive(false);
            sceneType.AddComponent<SceneTypeSetting>().currentSceneType = SceneType.Seaport;
            sceneType.SetActive(true);
            Assert.Equal(SceneType.Seaport, GlobalData.SceneType);
            Host.Step();

            // A collider on the car's layer with no car above it is let be.
            Host.Send(sea, "OnTriggerEnter", PlayerCar(new Vector3(280, -5, 0)));
            Assert.NotEqual(new Vector3(300, 1, 0), car.transform.position);

            // Once the body is parented to the car and the car dropped to (280, -5, 0), the sea
            // puts the car at (300, 1, 0), the nearer point at about 21 units against about 280,
            // with that point's 90-degree yaw, flashes white and plays the into-sea sound.
            BoxCollider body = PlayerCar(Vector3.zero);
            body.transform.SetParent(car.transform, false);
            car.transform.position = new Vector3(280, -5, 0);
            Host.Send(sea, "OnTriggerEnter", body);
            Assert.Equal(new Vector3(300, 1, 0), car.transform.position);
            Assert.Equal(90f, car.transform.eulerAngles.y, 3);
            Assert.True(overlay.uiEffectWhite.activeSelf);
            Assert.True(sound.sound_UIIntoSea.isPlaying);

            // A car collision with the scene edge shows UIEffectTip.tipVersion on the tip label.
            Host.Send(edge.gameObject, "OnCollisionEnter", Contact(body));
            Assert.Equal(UIEffectTip.tipVersion, overlay.uiEffectTip.lab_Info.text);

            // A loading scene is registered so the gate's scene switch has a UILoading to pass
            // through.
            Host.SceneBuilders[SceneLoadingManage.Loading] = () =>
            {
                UILoading loading = new GameObject("UILoading").AddComponent<UILoading>();
                loading.loadingSprite = new GameObject("Bar").AddComponent<UISprite>();
                loading.loadingInfo = new GameObject("Percent").AddComponent<UILabel>();
                loading.loadingText = new GameObject("Dots").AddComponent<UILabel>();
            };
            var gate = new GameObject("Gate").AddComponent<DetectSwitchScene>();
            gate.switchScene = SceneType.Mountain;
            // An AI car at the gate leaves the player's car enabled; the player's body disables it
            // and loads the loading scene, which after 200 steps hands over to the mountain.
            Host.Send(gate.gameObject, "OnTriggerEnter", PlayerCar(Vector3.zero, "AICar"));
            Assert.True(car.enabled);                                   // a stray car switches nothing
            Host.Send(gate.gameObject, "OnTriggerEnter", body);
            Assert.False(car.enabled);
            Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
            Host.Step(200);
            Assert.Equal(SceneLoadingManage.Mountain, Application.loadedLevelName);
            // GlobalData.SceneType is a shared static, so it is put back to City for the tests
            // that follow.
            GlobalData.SceneType = SceneType.City;
        }
    }
}
