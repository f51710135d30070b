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
        private static Transform Child(Transform parent, string name, params System.Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            foreach (System.Type type in components) go.AddComponent(type);
            return go.transform;
        }

        /// <summary>A waypoint set from start, one waypoint each step, facing along the steps.</summary>
        private static AIPathPoints Path(string name, Vector3 start, Vector3 step, int count, Transform parent = null)
        {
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

        [Fact]
        public void CrossingNeverSendsACarBackTheWayItCame()
        {
            var crossing = new GameObject("Crossing");
            for (int i = 1; i <= 4; i++) Path("Exit" + i, new Vector3(i * 50, 0, 0), Vector3.forward, 2, crossing.transform);
            for (int i = 1; i <= 4; i++) Child(crossing.transform, "Enter" + i, typeof(AICrossingDetectAIEnter));
            var aiCrossing = crossing.AddComponent<AICrossing>();

            Assert.Equal(new[] { 1, 2, 3, 4 }, aiCrossing.list_detectAIEnters.Select(d => d.crossingDetectID));
            bool outside = false;
            var taken = Enumerable.Range(0, 60).Select(i => aiCrossing.GetAIPathPoints(ref outside, 3).pathName).Distinct().ToArray();
            Assert.DoesNotContain("Exit3", taken);
            Assert.Equal(3, taken.Length);
        }

        private static TrafficLight Light(Transform parent, Vector3 position)
        {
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
        public void ThreeWayLightsOpenOneRoadAtATime()
        {
            var crossing = new GameObject("Lights");
            TrafficLight[] lights = Enumerable.Range(0, 3).Select(i => Light(crossing.transform, new Vector3(0, 0, i))).ToArray();
            var control = crossing.AddComponent<TrafficLightsControl>();
            control.trafficLights = lights;
            control.trafficLightType = TrafficLightsControl.TrafficLightType.ThreeWay;

            int[] Open() { return Enumerable.Range(0, 3).Where(i => lights[i].roadCurrentState == RoadCurrentState.ON).ToArray(); }
            Host.Step(1, 1f);
            Assert.Equal(new[] { 0 }, Open());
            Host.Step(20, 1f);
            Assert.Equal(new[] { 1 }, Open());
            Host.Step(15, 1f);
            Assert.Equal(new[] { 2 }, Open());
        }
    }
}
