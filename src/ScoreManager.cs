/*
 * Holds an ammo count starting at 100, which firing lowers and reloading refills.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public int ammo = 100;
}
