/*
 * Fires bullet prefabs while Fire1 is held, paced by a fixed-step timer, and drives a muzzle
 * particle effect and the animator around each shot. Each shot spends one unit of the ammo held by
 * a ScoreManager found in the scene. At zero, Update plays the reload sound, refills the ammo and
 * locks firing until the FinishReload coroutine unlocks it.
 */
using UnityEngine;
using System.Collections;

public class BulletFire : MonoBehaviour {
	
	private float rateOfFireTimer;
	/// <summary>
	/// Shots per second: the gap between shots is 1/rateOfFire, so 10 gives 0.1 s, and 0 makes the
	/// gap infinite so nothing ever fires.
	/// </summary>
	public float rateOfFire;
	public GameObject bulletPrefab;
	public Transform bulletSpawn;
	private Animator anim;
	public ParticleSystem Particletest;
	/// <summary>
	/// While true, FixedUpdate fires nothing, playeffect does nothing and stopeffect skips the
	/// animator rebind.
	/// </summary>
	private bool isReloading; 
	public AudioClip reload;
	public AudioClip fire_sound;
	private AudioSource audio;


	void Start(){
		anim = GetComponent<Animator> ();
		audio = GetComponent<AudioSource> ();
	}

	
	void Update(){
		// Ammo is refilled to 100 in this same frame, so this runs once per empty magazine;
		// FinishReload clears the reload lock after 2 seconds.
		if(FindObjectOfType<ScoreManager>().ammo <=0 ){
			stopeffect(); 
			isReloading = true;
			anim.SetTrigger("DoReload");
			StartCoroutine(FinishReload());
			reloadAmmo();
		}
		if (Input.GetButtonUp ("Fire1")) {
			stopeffect();
		}
	}

	IEnumerator FinishReload() {
		print(Time.time);
		yield return new WaitForSeconds(2);
		print(Time.time);
		isReloading = false;
	}


	void FixedUpdate(){
		
		rateOfFireTimer += Time.deltaTime;
		if (isReloading) {
			return;
				}
		
			if(Input.GetButton("Fire1") && rateOfFireTimer >= (1/rateOfFire)){
			if(FindObjectOfType<ScoreManager>().ammo >= 1){
				anim.SetTrigger ("Shoot");
				Fire ();
				playeffect ();
			} else{
				stopeffect ();
			}
			if (Input.GetButtonUp ("Fire1")) {
				stopeffect();
			}
		}

		if (Input.GetButtonUp ("Fire1")) {
			stopeffect();
		}
	}
	
	public void Fire(){
		GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);
		playeffect ();
		audio.PlayOneShot(fire_sound,1.0f);
		// The bullet moves at speed 800 along the spawn point's forward and is destroyed after 4
		// seconds.
		bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * 800;
		Destroy(bullet, 4);
		rateOfFireTimer = 0;
		FindObjectOfType<ScoreManager>().ammo--;
	}


	public void playeffect(){
		if(!isReloading){
			Particletest.enableEmission = true;
			Particletest.Play ();
		}
	}

	public void stopeffect(){
		Particletest.enableEmission = false;
		Particletest.Stop ();
		if(!isReloading){
			// Skipped during a reload so the reload animation is not reset.
			anim.Rebind ();
		}
	}

	private void reloadAmmo(){
		audio.PlayOneShot(reload,1.0f);
		FindObjectOfType<ScoreManager>().ammo =100;
	}
}
