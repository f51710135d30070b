// Tests of the city's props: boxes and trees that fall apart and come back, the sea and scene
// edges, the scenery scripts and the tools the scene is built with.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CityTests : GameTest
    {
        /// <summary>A player car's body collider at a position, on the PlayerCar layer.</summary>
        private static BoxCollider PlayerCar(Vector3 position, string layer = "PlayerCar")
        {
            var car = new GameObject("PlayerCar");
            car.layer = LayerMask.NameToLayer(layer);
            car.transform.position = position;
            return car.AddComponent<BoxCollider>();
        }

        private static GameObject Prop(string name, Transform parent, Vector3 position)
        {
            var prop = new GameObject(name);
            prop.transform.SetParent(parent);
            prop.transform.position = position;
            prop.AddComponent<BoxCollider>().isTrigger = true;
            return prop;
        }

        [Fact]
        public void BoxesFallApartTogetherAndComeBackOnceTheCarIsFar()
        {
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
            Host.Send(small, "OnTriggerEnter", car);
            Assert.Equal(200, small.GetComponent<Rigidbody>().mass);
            Assert.Equal(1600, big.GetComponent<Rigidbody>().mass);
            Assert.False(big.GetComponent<Collider>().isTrigger);
            // A loose box does not report again.
            Host.Send(big, "OnTriggerEnter", car);
            Assert.Single(big.GetComponents<Rigidbody>());

            small.transform.position = new Vector3(15, 0, 3);
            Host.Step(21, 1f);
            Assert.NotNull(small.GetComponent<Rigidbody>());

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
            var sky = new Material(Shader.Find("Skybox"));
            var light = new GameObject("DayNight");
            light.SetActive(false);
            var dayNight = light.AddComponent<_DayNightControl>();
            dayNight.StayTimeDay = dayNight.StayTimeNight = 2;
            dayNight.TransitionSpeed = 500;
            dayNight.mat_Skybox = sky;
            light.SetActive(true);

            var lights = new GameObject("StreetLights");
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
            streetLights.Play(new Vector3(5, 0, 5));
            StreetLightEffect shown = flashes[0];
            Assert.Equal(new Vector3(5, 0, 5), shown.transform.position);
            Assert.True(shown.partEmits.isPlaying);

            Host.Step(1, 1f);
            Assert.Equal(_DayNightControl.SceneState.Day, dayNight.currentSceneState);
            Assert.Equal(0.5f, sky.GetFloat("_Blend"), 3);
            Assert.Equal(120f, wheel.transform.eulerAngles.y, 2);
            Assert.Equal(4f, boat.transform.position.z, 3);
            Assert.Equal(0.2f, water.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 3);
            Assert.False(shown.gameObject.activeSelf);

            Host.Step(3, 1f);
            Assert.Equal(_DayNightControl.SceneState.Night, dayNight.currentSceneState);
            Assert.Equal(1f, sky.GetFloat("_Blend"));
            Host.Step(3, 1f);
            Assert.Equal(_DayNightControl.SceneState.Day, dayNight.currentSceneState);
            // The boat turned back after five seconds.
            Assert.Equal(8f, boat.transform.position.z, 3);
            Assert.Equal(0f, sky.GetFloat("_Blend"));
        }

        [Fact]
        public void BatchToolsCloneColliderAndLayerEveryHandle()
        {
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
            street.SetCloneToChild();
            Assert.Equal(0, bases[0].childCount);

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

            street.DeleteToChild();
            street.DeleteBoxCollider();
            Assert.Equal(0, bases[1].childCount);
            Assert.Null(bases[1].GetComponent<BoxCollider>());
        }
    }
}
