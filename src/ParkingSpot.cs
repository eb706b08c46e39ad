/*
 * Does the trailer part of Garage's check. Every frame, if a trailer exists, it counts sensor
 * objects inside this collider's bounds. It sets Game.trailerParked when at least five are inside
 * and the trailer is nearly still.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour {
	private bool parked;
	private Game gameScript;

	// Use this for initialization
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	} // end Start
	
	// Update is called once per frame
	void Update () {
		int detect = 0;
		//find if trailer exists in scene
		GameObject objTrailer = GameObject.FindGameObjectWithTag("trailer");
		// In levels without a trailer, the flag is left untouched.
		if(objTrailer) {
			Bounds pSpotRange = gameObject.collider.bounds;
			//find all sensors in scene
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
			foreach(GameObject p in sensors){
				//check if sensor is contained in parking spot
				if(pSpotRange.Contains(p.transform.position))
				{
					detect++;
				}
			}
			//if all sensors are in parking spot then trailer is parked.
			if(detect >= 5) {
				float speedVal = objTrailer.rigidbody.velocity.magnitude * 3.6f;
				
				if(speedVal < 0.5f){
					gameScript.trailerParked = true;
				} else {
					gameScript.trailerParked = false;
				}
			} else {
				gameScript.trailerParked = false;
			}
		}
	} // end Update
}
