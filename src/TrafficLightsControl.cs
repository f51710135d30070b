using UnityEngine;
/// <summary>
/// Traffic lights control.
/// </summary>
public class TrafficLightsControl : MonoBehaviour {
	/// <summary>
	/// The traffic light type.
	/// </summary> 
	public enum TrafficLightType
	{
		CrossWay = 1,//十字路口
		ThreeWay = 2,//T字路口
	}
	public TrafficLight[] trafficLights;
	/// <summary>
	/// The type of the traffic light.
	/// </summary>
	public TrafficLightType trafficLightType = TrafficLightType.CrossWay;
	/// <summary>
	/// The horizontal current time.
	/// </summary>
	public float horizontalCurrentTime = 30;
	/// <summary>
	/// The vertical current time.
	/// </summary>
	public float verticalCurrentTime = 20;
	/// <summary>
	/// The one way current time.
	/// </summary>
	public float OneWayCurrentTime = 20;
	/// <summary>
	/// The two way current time.
	/// </summary>
	public float TwoWayCurrentTime = 15;
	/// <summary>
	/// The three way current time.
	/// </summary>
	public float ThreeWayCurrentTime = 25;
	/// <summary>
	/// The time.
	/// </summary>
	private float time;

	private void Update()
	{
		time += Time.deltaTime;
		switch (trafficLightType) {
		case TrafficLightType.CrossWay:
				setCrossWay();
			break;
		case TrafficLightType.ThreeWay:
				setThreeWay();
			break;
		default:
				Debug.Log("TrafficLightType error TrafficLightsControl");
			break;
		}
	}
	
	/// <summary>
	/// Sets the cross way.
	/// </summary>
	private void setCrossWay()
	{
		if (time < horizontalCurrentTime) {
			setTrafficLight(trafficLights[0],RoadCurrentState.ON);
			setTrafficLight(trafficLights[1],RoadCurrentState.OFF);
			setTrafficLight(trafficLights[2],RoadCurrentState.ON);
			setTrafficLight(trafficLights[3],RoadCurrentState.OFF);
		}
		else if(time < horizontalCurrentTime+verticalCurrentTime)
		{
			
			setTrafficLight(trafficLights[0],RoadCurrentState.OFF);
			setTrafficLight(trafficLights[1],RoadCurrentState.ON);
			setTrafficLight(trafficLights[2],RoadCurrentState.OFF);
			setTrafficLight(trafficLights[3],RoadCurrentState.ON);
		}
		else{
			time = 0;
		}
	}
	
	/// <summary>
	/// Sets the three way.
	/// </summary>
	private void setThreeWay()
	{
		if (time < OneWayCurrentTime) {
			setTrafficLight(trafficLights[0],RoadCurrentState.ON);
			setTrafficLight(trafficLights[1],RoadCurrentState.OFF);
			setTrafficLight(trafficLights[2],RoadCurrentState.OFF);
		}
		else if(time < OneWayCurrentTime + TwoWayCurrentTime)
		{
			setTrafficLight(trafficLights[0],RoadCurrentState.OFF);
			setTrafficLight(trafficLights[1],RoadCurrentState.ON);
			setTrafficLight(trafficLights[2],RoadCurrentState.OFF);
		}
		else if(time < OneWayCurrentTime + TwoWayCurrentTime + ThreeWayCurrentTime)
		{
			setTrafficLight(trafficLights[0],RoadCurrentState.OFF);
			setTrafficLight(trafficLights[1],RoadCurrentState.OFF);
			setTrafficLight(trafficLights[2],RoadCurrentState.ON);
		}
		else{
			time = 0;
		}
	}

	/// <summary>
	/// Sets the traffic light.
	/// </summary>
	/// <param name="trafficLight">Traffic light.</param>
	/// <param name="roadCurrentState">Road current state.</param>
	private void setTrafficLight(TrafficLight trafficLight,RoadCurrentState roadCurrentState)
	{
		if (trafficLight.roadCurrentState == roadCurrentState) {
			return;	
		}
		if (roadCurrentState == RoadCurrentState.OFF) {
			trafficLight.CloseRoad();
		}else{
			trafficLight.OpenRoad();	
		}
	}
}
