/*
 * Keeps the camera at its distance from the target and turns it around the target as the mouse
 * moves: Mouse X turns it round, Mouse Y tilts it between the limits.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20.0f;
	public float yMaxLimit = 80.0f;
	private float x;
	private float y = 20.0f;

	void LateUpdate () {
		if(target) {
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y = Mathf.Clamp(y - Input.GetAxis("Mouse Y") * ySpeed * 0.02f, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			transform.rotation = rotation;
			transform.position = rotation * new Vector3(0, 0, -distance) + target.position;
		}
	}
}
