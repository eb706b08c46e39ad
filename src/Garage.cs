/*
 * Marks this spot as parked for the car or for the trailer. It counts how many carsensor or sensor
 * objects lie inside this object's collider bounds, then checks that the vehicle is nearly still.
 * The result is written every frame into the Game flags that Game.Update reads to decide when the
 * level is complete.
 */
using UnityEngine;

public class Garage : MonoBehaviour {
	public bool parkCar;
	public bool parkTrailer;
	private Game gameScript;

	// Use this for initialization
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
		// A car spot is never also a trailer spot.
		if(parkCar) {
			parkTrailer = false;
		}
	} // end Start
	
	// Update is called once per frame
	void Update () {
		//park for car or trailer
		if(parkCar) {
			int detect = 0;
			GameObject objCar = GameObject.FindGameObjectWithTag("car");
			if(objCar) {
				Bounds pSpotRange = gameObject.collider.bounds;
				GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
				foreach(GameObject p in sensors){
					if(pSpotRange.Contains(p.transform.position)){
						detect++;
					}
				}
				// At least four car sensors must be inside. With fewer, or with any real movement,
				// carParked is cleared again.
				if(detect >= 4) {
					// Multiplying by 3.6 converts m/s to km/h, so the 0.5 threshold means below
					// about 0.14 units per second.
					float speedVal = objCar.rigidbody.velocity.magnitude * 3.6f;
				
					if(speedVal < 0.5f){
						gameScript.carParked = true;
					} else {
						gameScript.carParked = false;
					}
				} else {
					gameScript.carParked = false;
				}
			}
		}
		//park for trailer
		if(parkTrailer) {
			int detect = 0;
			GameObject objTrailer = GameObject.FindGameObjectWithTag("trailer");
			if(objTrailer)
			{
				Bounds pSpotRange = gameObject.collider.bounds;
				GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
				foreach(GameObject p in sensors){
					if(pSpotRange.Contains(p.transform.position)){
						detect++;
					}
				}
				// A trailer spot needs five sensors inside.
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
		}
	} // end Update
}
