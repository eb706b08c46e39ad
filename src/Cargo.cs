/*
 * Cargo on the trailer: any collision with something not tagged trailer or crate counts as lost
 * cargo and is reported to the car.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class Cargo : MonoBehaviour {

	private Car carScript;

	void Awake() {
		gameObject.rigidbody.centerOfMass = new Vector3(0.0f, -0.35f, 0.0f);
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}

	
	void OnCollisionEnter (Collision col) {
		string tag = col.gameObject.tag;
		if (tag != "trailer" && tag != "crate") {
			carScript.LostObject();
		}
	}
}
