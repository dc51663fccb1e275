/*
 * Turns the object 20 degrees about its y axis every frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class ROTATING_BASE : MonoBehaviour {

	public Vector3 rotate;

	void Update(){

		rotate = new Vector3 (0, 5, 0);
		transform.Rotate (rotate, 20);
	}
}
