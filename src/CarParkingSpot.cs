/*
 * Each frame decides whether the car sits in this spot and writes the answer to the Game script's
 * carParked flag.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour {

	private bool parked;
	private Game gameScript;

	// Use this for initialization
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
		int carSensors = 0;
		
		Bounds b;
		
		float carSpeed;
		
		GameObject car = GameObject.FindGameObjectWithTag("car");
		// With no car found, carParked is left as it was.
		if(car)
		{
			b = this.gameObject.collider.bounds;

			GameObject[] s = GameObject.FindGameObjectsWithTag("carsensor");
		
			foreach(GameObject g in s)
			{
				if(b.Contains(g.transform.position))
				{
					carSensors++;
				}
			}

			// Parked means at least four car sensors inside this collider's axis-aligned bounds
			// and a speed under 0.5 km/h, since m/s times 3.6 gives km/h.
			if(carSensors >= 4)
			{
				carSpeed = car.rigidbody.velocity.magnitude * (3.6f);

				if(carSpeed < 0.5f){
					gameScript.carParked = true;
				}
				else
					gameScript.carParked = false;
			}else{

				gameScript.carParked = false;
			}
		}
	}
}
