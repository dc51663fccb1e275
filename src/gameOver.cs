/*
 * Holds only the overlay object; while it is active, Escape does not pause.
 */
using UnityEngine;

public class gameOver : MonoBehaviour {

	public GameObject overlay;
}
