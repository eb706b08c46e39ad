/*
 * Reports a crash to the Car component whenever the trailer collides with an object that has one
 * of the listed tags.
 */
using UnityEngine;

public class Trailer : MonoBehaviour {
	Car carScript;

	void Awake() {
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}

	void OnCollisionEnter(Collision col){
		string t = col.gameObject.tag;
		if(t == "cone" || t == "baricade" || t == "fence" || t == "pole"
			|| t == "garadge" || t == "block" || t == "pipe") {
			carScript.Crashed();
		}
	}
}
