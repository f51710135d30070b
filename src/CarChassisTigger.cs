/*
 * Sets the parent CarControl's tractionHelperAction when a collider outside the PlayerCar layer
 * enters this trigger, and clears it when such a collider leaves, switching that car's low-speed
 * traction torque on and off.
 */
using UnityEngine;

public class CarChassisTigger : MonoBehaviour {
	
	private CarControl m_carControl;

	// Use this for initialization
	void Awake () {
		m_carControl = gameObject.GetComponentInParent<CarControl>();
	}
	
	void OnTriggerEnter(Collider other) {
		
		if( LayerMask.NameToLayer("PlayerCar") != other.gameObject.layer ){
			m_carControl.tractionHelperAction = true;
		}
		
	}
	
	
	void OnTriggerExit(Collider other) {
		
		if( LayerMask.NameToLayer("PlayerCar") != other.gameObject.layer ){
			m_carControl.tractionHelperAction = false;
		}
		
	}
}
