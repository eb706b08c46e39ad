/*
 * Drives a four-wheel car from on-screen pads: FixedUpdate turns gas and brake taps into motor and
 * brake torque and ramps the front steer angle, while Update watches the connect pad to hook or
 * unhook a trailer. The crashed, lostObj, outOfTime and clear flags are set through the public
 * methods, either by this car's own collisions or by other scripts. All four flags cut the
 * throttle, and clear also forces full braking. Crashed and Clear hide every pad, and Crashed and
 * LostObject also report to the Game script found in Start.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	
	public WheelCollider frontRight, frontLeft, backRight, backLeft;
	public float maxAngle, maxTorque;
	public int brakeTorque;
	
	private float wheelAngle;
	
	public float turnSpeed;
	
	private bool lostObj, crashed, outOfTime, clear;
	private Game gameScript;
	
	JoystickCS joySteer, joyGas, joyBrake, joyConnect;

	private int carSpeed;
	
	void Start () {
		// Moves the centre of mass slightly below the body's origin, which makes the rigidbody
		// harder to roll over.
		rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
		joySteer = GameObject.Find("Single Joystick").GetComponent<JoystickCS>();
		joyBrake = GameObject.Find("Brake Pad").GetComponent<JoystickCS>();
		joyGas = GameObject.Find("Gas Pad").GetComponent<JoystickCS>();
		joyConnect = GameObject.Find("Connect Pad").GetComponent<JoystickCS>();

		joySteer.gameObject.SetActive(true);
		joyBrake.gameObject.SetActive(true);
		joyGas.gameObject.SetActive(true);
		// The connect pad is shown only when the scene holds an object tagged trailer.
		joyConnect.gameObject.SetActive(GameObject.FindGameObjectWithTag("trailer") != null);
	}
	
	void FixedUpdate () {

		// carSpeed is refreshed only while the brake has no taps, so during a brake press it keeps
		// the value from just before. The speed is truncated before it is scaled: a magnitude of
		// 2.7 becomes 2, then 10.
		if(joyBrake.tapCount == 0)
			carSpeed = (int)(rigidbody.velocity.magnitude) * 5;

		bool braking = false;

		if(joyBrake.tapCount > 0)
			braking = true;
		
		if (braking || clear) {
			// carSpeed is an int, so these bounds just mean any nonzero value. A car that was
			// slower than 1 when braking started gets reverse torque of half maxTorque instead of
			// brakes, unless clear is set.
			if (carSpeed > 0.01f || carSpeed < -0.01f || clear) {
				backLeft.brakeTorque = brakeTorque;
				backRight.brakeTorque = brakeTorque;
				frontLeft.brakeTorque = brakeTorque;
				frontRight.brakeTorque = brakeTorque;
				
				backLeft.motorTorque = 0;
				backRight.motorTorque = 0;
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
			else {
				backRight.brakeTorque = 0;
				backLeft.brakeTorque = 0;
				frontRight.brakeTorque = 0;
				frontLeft.brakeTorque = 0;
				backRight.motorTorque = (maxTorque * (-0.5f) * Time.deltaTime);
				backLeft.motorTorque = (maxTorque * (-0.5f) * Time.deltaTime);
				frontRight.motorTorque = (maxTorque * (-0.5f) * Time.deltaTime);
				frontLeft.motorTorque = (maxTorque * (-0.5f) * Time.deltaTime);
			}
		}
		else {
			backRight.brakeTorque = 0;
			backLeft.brakeTorque = 0;
			frontRight.brakeTorque = 0;
			frontLeft.brakeTorque = 0;
			
			float torqueInput = 0;

			
			if(joyGas.tapCount > 0)
				torqueInput = 1;


			// Throttle is applied only while none of the end-state flags is set; otherwise motor
			// torque drops to zero and the car coasts.
			if (torqueInput != 0 && !crashed && !lostObj && !outOfTime && !clear) {
				backRight.motorTorque = (maxTorque * torqueInput * Time.deltaTime);
				backLeft.motorTorque = (maxTorque * torqueInput * Time.deltaTime);
				frontRight.motorTorque = (maxTorque * torqueInput * Time.deltaTime);
				frontLeft.motorTorque = (maxTorque * torqueInput * Time.deltaTime);
			}
			else {
				backRight.motorTorque = 0;
				backLeft.motorTorque = 0;
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
		}
		
		// Stick offsets smaller than 0.5 round to 0, so only a clear push steers. When h is 0 the
		// steer angle is left unchanged, so the wheels do not recentre.
		float h = Mathf.Round(joySteer.position.x);
		
		if(h != 0) {
			if(h < 0)
			{
				// The angle moves by turnSpeed*deltaTime per step and is clamped one step late:
				// with maxAngle 30, an angle of -29 and a step of 2, it reaches -31, then snaps to
				// -30 on the next frame.
				if(wheelAngle > -maxAngle)
				{
					wheelAngle -= turnSpeed * Time.deltaTime;
				}else
				{
					wheelAngle = -maxAngle;
				}
			}
			
			if(h > 0)
			{
				if(wheelAngle < maxAngle)
				{
					wheelAngle += turnSpeed * Time.deltaTime;
				}else
				{
					wheelAngle = maxAngle;
				}
			}
			
			frontRight.steerAngle = wheelAngle;
			frontLeft.steerAngle = wheelAngle;
			
		}
	}
	
	/// <summary>
	/// Latches a held connect press so that only its first frame acts.
	/// </summary>
	bool connectPhase = false;

	void Update() {

		if (joyConnect.tapCount > 0){
			if (!connectPhase) {
				GameObject guide = GameObject.FindGameObjectWithTag("guide");
				GameObject hook = GameObject.FindGameObjectWithTag("hook");
				// The hook works only if guide and hook are within 0.3 units. A kinematic guide is
				// treated as already connected, so the press disconnects it.
				float d = Vector3.Distance(guide.transform.position, hook.transform.position);
				if (d < 0.3f) {
					if (!guide.rigidbody.isKinematic) {
						guide.GetComponent<Guide>().MakeConnection();
					}
					else{
						guide.GetComponent<Guide>().DisconnectTrailer();
					}
				}
				// The latch is set even when the parts are too far apart, so the player must
				// release and press again to retry.
				connectPhase = true;
			}
		}
		else{
			connectPhase = false;
		}
	}
	
	void OnCollisionEnter (Collision col) {
		string tag = col.gameObject.tag;
		// Only these obstacle tags count as a crash; contact with anything else is ignored.
		if (tag == "cone" || tag == "baricade" || tag == "crate" || tag == "fence" || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe") {
			Crashed();
		}
	}
	
	/// <summary>
	/// Sets the crash flag, hides all four pads and tells the Game script.
	/// </summary>
	public void Crashed() {
		crashed = true;
		joySteer.gameObject.SetActive(false);
		joyBrake.gameObject.SetActive(false);
		joyGas.gameObject.SetActive(false);
		joyConnect.gameObject.SetActive(false);


		gameScript.Crashed();
	}
	
	public void LostObject() {
		lostObj = true;
		gameScript.CargoLost();
	}
	
	/// <summary>
	/// Only sets the flag. Unlike Crashed, it leaves the pads visible, so steering and braking
	/// still respond.
	/// </summary>
	public void OutOfTime() {
		outOfTime = true;
	}
	
	/// <summary>
	/// Hides the pads and sets clear, which makes FixedUpdate apply full brake torque on every
	/// step.
	/// </summary>
	public void Clear() {
		joySteer.gameObject.SetActive(false);
		joyBrake.gameObject.SetActive(false);
		joyGas.gameObject.SetActive(false);
		joyConnect.gameObject.SetActive(false);
		clear = true;
	}
}
