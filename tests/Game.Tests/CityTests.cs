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
    }
}
