/*
 * Orbits the object around the main camera's position, about world up, at 25 degrees per second.
 */
using UnityEngine;

public class UFO : MonoBehaviour {

	
	void Update () {
		transform.RotateAround(Camera.main.transform.position, Vector3.up, 25 * Time.deltaTime);
	}
}
