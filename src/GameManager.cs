/*
 * Spawns random picks from prefeb at random positions, one per spawn interval, in three modes
 * chosen by wave_complete, ultimate_wave and survival_mode, each capped by no_of_ufo. FixedUpdate
 * advances the timers and the spawn rate and blinks the start message, while Update handles
 * pausing through Time.timeScale and runs the spawn checks. All three spawn checks share
 * spawnTimer, which each spawn zeroes, so at most one spawn happens per frame.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject GameStratedMesege;
	public GameObject GamePause;
	private float msgTimeTracker; 
	private Vector3 minpositon;
	private Vector3 maxpositon;
	private float spawnTimer ;
	public float rateOfinitialize;
	public Transform cameraPosition;
	public bool isPaused;
	public GameObject[] prefeb;
	public GameObject bossPrefab; 
	public Transform boss_spwan_position;
	public int no_of_ufo;
	public int prefeb_num ;
	public int Ufo_wave;
	public bool resetWave;
	public bool wave_complete;
	public bool ultimate_wave;
	public bool survival_mode;  
	public float gameSpeed;
	public bool boss_is_here;

	void Start(){
		msgTimeTracker = 0;
		GamePause.SetActive(false);
		no_of_ufo = 0;

		isPaused = false;
		rateOfinitialize = 0.5f;
		Ufo_wave =0;
		wave_complete = false;
		boss_is_here = false;
		ultimate_wave = false;
		gameSpeed =1;
		resetWave = false;
		survival_mode = false;
	}

	void FixedUpdate () {
		msgTimeTracker +=  Time.deltaTime;

		spawnTimer += Time.deltaTime ;

		// The rate climbs by 1 every 50 seconds, and Update resets it to 0.5 at 1 + gameSpeed;
		// with gameSpeed 1 the interval 1/rate shrinks from 2 s to 0.5 s over 75 s, then jumps
		// back.
		rateOfinitialize+= (Time.deltaTime/50);


		if (boss_is_here){

			Instantiate(bossPrefab, boss_spwan_position.position, cameraPosition.rotation);
			// Clearing the flag means one boss spawns each time the flag is set.
			boss_is_here = false;
					}
		// All checks run every step and the last true one wins, so the message shows from 1 to
		// 1.5, 2 to 2.5, 3 to 3.5 and 4 to 8 seconds, then stays hidden.
		if(msgTimeTracker >= 1 ){
			GameStratedMesege.SetActive(true);
		}
		if(msgTimeTracker >= 1.5){
			GameStratedMesege.SetActive(false);
		}
		if(msgTimeTracker >= 2 ){
			GameStratedMesege.SetActive(true);
		}
		if(msgTimeTracker >= 2.5){
			GameStratedMesege.SetActive(false);
		}
		if(msgTimeTracker >= 3 ){
			GameStratedMesege.SetActive(true);
		}
		if(msgTimeTracker >= 3.5){
			GameStratedMesege.SetActive(false);
		}
		if(msgTimeTracker >= 4 ){
			GameStratedMesege.SetActive(true);
		}
		if(msgTimeTracker >= 8){
		   GameStratedMesege.SetActive(false);
		}
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Pauses only when the game-over overlay is hidden and the tutorial reports playing;
			// volume 0 mutes all audio.
			if(FindObjectOfType<gameOver>().overlay.active == false && FindObjectOfType<TutorialInfo>().isPlaying == true ){
				GamePause.SetActive(true);
				isPaused = true;
				AudioListener.volume = 0f;
			}
		}

		if(resetWave){
			Ufo_wave = 0 ;
			resetWave = false;
		}

		if(isPaused == false && FindObjectOfType<TutorialInfo>().isPlaying == true){
			Time.timeScale = 1;
			}

			// At timeScale 0 FixedUpdate stops, so spawnTimer and the message timer stop
			// advancing.
			if(isPaused ==true){
			Time.timeScale = 0;
		}

	   	if(rateOfinitialize >= 1 + gameSpeed){
 			rateOfinitialize = 0.5f;
		}

		
		// Checking before the increment lets no_of_ufo reach 5. Ufo_wave runs 1 to 30 with a spawn
		// each; reaching 31 ends the wave without spawning, and the return skips the later checks
		// this frame.
		if (spawnTimer >= ( 1 /rateOfinitialize) && no_of_ufo <= 4 && wave_complete == false) {

						if (Ufo_wave <= 30) {
								Ufo_wave++;
						} 

					if (Ufo_wave >= 31) {
							wave_complete = true;
							return;
					}
						else{
						no_of_ufo++;
						float minx = -35f;
						float maxx= 35f ;
						Vector3 random_spwan_position = new Vector3 (Random.Range (minx, maxx), Random.Range (0f, maxx/2), Random.Range (maxx, 0 - 40));
						// The integer Range excludes 3, so prefeb needs at least three entries.
						prefeb_num = Random.Range (0, 3);
						Instantiate (prefeb [prefeb_num], random_spwan_position, cameraPosition.rotation);
						spawnTimer = 0;
							}
	   }

		if (spawnTimer >= ( 1 /rateOfinitialize) && no_of_ufo <= 5 && ultimate_wave == true && survival_mode == false) {

			// Continuing from 31 this gives nine spawns (32 to 40); after resetWave zeroes the
			// counter, it gives forty.
			if (Ufo_wave <= 40) {
				Ufo_wave++;
			} 

			if (Ufo_wave >= 41) {
				return;
			}
			else{
				no_of_ufo++;
				float minx = -25f;
				float maxx= 25f ;
				prefeb_num = Random.Range (0, 3);
				Vector3 random_spwan_position = new Vector3 (Random.Range (minx, maxx), Random.Range (0f, maxx/2), Random.Range (maxx, 0 - 40));
				
				Instantiate (prefeb [prefeb_num], random_spwan_position, cameraPosition.rotation);
				spawnTimer = 0;
			}
		}

		// No spawn count here; only the no_of_ufo limit of 7 and the shared spawnTimer pace
		// it.
		if (spawnTimer >= ( 1 /rateOfinitialize) && no_of_ufo <= 7 && survival_mode == true) {
			
			no_of_ufo++;
			float minx = -25f;
			float maxx= 25f ;
			prefeb_num = Random.Range (0, 3);
			Vector3 random_spwan_position = new Vector3 (Random.Range (minx, maxx), Random.Range (0f, maxx/2), Random.Range (maxx, 0 - 40));
				
			Instantiate (prefeb [prefeb_num], random_spwan_position, cameraPosition.rotation);
			spawnTimer = 0;
		}
	}

	
	public void PauseGame(){
		isPaused = !isPaused;
	}
}
