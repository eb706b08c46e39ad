/*
 * Slides this object onto the hook and reports the hook state to Game. MakeConnection makes it
 * kinematic and records the start and hook positions. Each FixedUpdate then lerps it toward the
 * moving hook until the blend reaches 1, where it snaps on and becomes a child of the hook.
 * Game.connected simply mirrors isKinematic, so it is true from MakeConnection until
 * DisconnectTrailer.
 */
using UnityEngine;

public class Guide : MonoBehaviour {
	public float connectSpeed;
	private Vector3 cPos;
	private Vector3 hookPos;
	private float timer;
	private bool connect;
	private GameObject hookObj;
	private Game gameScript;

	// Use this for initialization
	void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	} // end Start
	
	// Update is called once per frame
	void Update () {
		if(gameObject.rigidbody.isKinematic){
			gameScript.connected = true;
		} else {
			gameScript.connected = false;
		}
	} // end Update
	
	void FixedUpdate() {
		ConnectTrailer();
	} // end FixedUpdate
	
	public void MakeConnection() {
		rigidbody.isKinematic = true;
		cPos = transform.position;
		hookObj = GameObject.FindGameObjectWithTag("hook");
		hookPos = hookObj.transform.position;
		connect = true;
	} // end MakeConnection
	
	public void DisconnectTrailer() {
		gameObject.transform.parent = null;
		rigidbody.isKinematic = false;
		connect = false;
		timer = 0;
	} // end DisconnectTrailer

	public void ConnectTrailer() {
		if(connect){
			//move toward hookPos via connectSpeed and timer
			if(timer < 1) {
				// With connectSpeed 2, the blend reaches 1 after about half a second. With
				// connectSpeed 0 it never finishes.
				timer += connectSpeed * Time.deltaTime;
				hookPos = hookObj.transform.position;
				transform.position = Vector3.Lerp(cPos, hookPos, timer);
			} else {
				//can no longer move
				transform.position = hookPos;
				connect = false;
				timer = 0;
				gameObject.transform.parent = hookObj.transform;
			}
		}
	} //end ConnectTrailer
}
