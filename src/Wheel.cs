/*
 * Moves and spins a visible wheel mesh each frame so it follows its WheelCollider's contact point,
 * steering angle and rpm.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {
	public WheelCollider wCollider;
	private float wheelRotation;
	
	// Use this for initialization
	void Awake () {
		wheelRotation = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		//Make the wheels look like they are turning and moving with ground.
		RaycastHit hit;
		Vector3 wPos;
		
		// Casts down over the radius plus the suspension travel. On a hit, the wheel sits one
		// radius above the ground; otherwise it hangs at full suspension extension.
		if (Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out hit, wCollider.radius + wCollider.suspensionDistance)) {
			wPos = hit.point + wCollider.transform.up * wCollider.radius;
		} else {
			wPos = wCollider.transform.position - wCollider.transform.up * wCollider.suspensionDistance;
		}
		transform.position = wPos;
		transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation, wCollider.steerAngle, 0);
		// rpm times 6 gives degrees per second (360 / 60). For example, 100 rpm turns the wheel
		// 600 degrees each second.
		wheelRotation += wCollider.rpm * 6 * Time.deltaTime;
		
	} // end Update
}
