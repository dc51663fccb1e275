/*
 * Holds only the flag that must be true for Escape to pause.
 */
using UnityEngine;

public class TutorialInfo : MonoBehaviour {

	public bool isPlaying;
}
