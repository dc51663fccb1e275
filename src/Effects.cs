/*
 * Spins 5 degrees on each axis every frame and orbits the main camera at 100 degrees per second.
 */
using UnityEngine;

public class Effects : MonoBehaviour {
	
	void Update () {
		transform.Rotate (5, 5, 5);
		transform.RotateAround(Camera.main.transform.position, Vector3.up, 100 * Time.deltaTime);
	
	}
}
