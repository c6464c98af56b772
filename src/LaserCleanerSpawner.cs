/*
 * Runs a wave-based encounter of laser cleaners. The player's first entry into the trigger resets
 * the cleaners, sets alivestatic to totalStatic, starts a spawn pass and schedules Countdown once
 * a second. Each spawn pass either puts dead cleaners back at SpawnPoints in turn or, while a wave
 * is in play, subtracts that wave from alivestatic once its cleaners are down. checkToMove hands
 * off to NextObstacleSection after alivestatic reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LaserCleanerSpawner : MonoBehaviour {
	
	public GameObject[] SpawnPoints;
	public GameObject[] Cleaners;
	public bool triggered;
	public AudioClip clearSfx;
	public GameObject Dolly;
	public float spawnPause = 0.1f;
	public int seconds = 2;
	public GameObject NextObstacleSection;
	public int alivestatic;
	public bool isActive = true;
	public int NextCheckPoint = 5;
	public int inPlayS;
	public int totalStatic = 4;
	public int CurrentStaticSpawn;
	
	public virtual void Start() {
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
	}
	
	public virtual void checkToMove() {
		if(alivestatic <= 0							&&
		  GGF.PlayerAlive								&& 
				((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).GetPointLength() == 4  &&
				isActive == true) {
			// Clearing isActive first makes the hand-off happen once, and Countdown uses the same
			// flag to cancel its repeat.
			isActive = false;
			GetComponent<AudioSource>().PlayOneShot(clearSfx);
			
			((moveSet)NextObstacleSection.GetComponent(typeof(moveSet))).ResetRepeat();
			Debug.Log("laser cleaners killed, spawning next track piece");
			GGF.CheckPoint = NextCheckPoint;
			
			
			
		}
	}
	
	public virtual void Countdown() {
		
		if(isActive == false) { 
			CancelInvoke("Countdown");
		}
		// With seconds at 2, the first call at one second leaves 1 and the second call reaches 0
		// and fires. Resetting to 1 makes every later call fire.
		if((seconds -= 1) <= 0) {
			
			checkToMove();
			StartCoroutine(spawn());
			seconds = 1;
			
		}
	}
	
	public virtual void reStartEnemies() {
		
		for(var i = 0; i < Cleaners.Length; i++) {
			((lasercleaner)Cleaners[i].GetComponent(typeof(lasercleaner))).reStart();
		}
		CurrentStaticSpawn = 0;
		alivestatic = totalStatic;
		StartCoroutine(spawn());
	}
	
	public virtual IEnumerator spawn() {
		Debug.Log("Checking To See if Need to Spawn New Static Enemy...");
		if(inPlayS == 0) {
			for(var i = 0; i < Cleaners.Length; i++) {
				
				if(totalStatic > 0 && ((lasercleaner)Cleaners[i].GetComponent(typeof(lasercleaner))).isAlive()==false &&
				((lasercleaner)Cleaners[i].GetComponent(typeof(lasercleaner))).canISpawn () == true) {
					
					// Spawn point indices wrap, so with four points the fifth spawn goes back to
					// point 0.
					if(totalStatic != 0 && CurrentStaticSpawn == SpawnPoints.Length) {
						CurrentStaticSpawn = 0;
					}
					((lasercleaner)Cleaners[i].GetComponent(typeof(lasercleaner))).ReSpawnAtPoint(SpawnPoints[CurrentStaticSpawn].transform);
					// The pause happens before the counters update, so a wave's spawns are spaced
					// by spawnPause.
					yield return new WaitForSeconds(spawnPause);
					CurrentStaticSpawn++;
					inPlayS++;
					totalStatic = totalStatic - 1;
					Debug.Log("Laser Cleaner "+i+" Spawned");
				}
			}
		} else {
			var areDead = 0;
			for(var i = 0; i < Cleaners.Length; i++) {
				
				if(((lasercleaner)Cleaners[i].GetComponent(typeof(lasercleaner))).isAlive()==false &&
				((lasercleaner)Cleaners[i].GetComponent(typeof(lasercleaner))).canISpawn () == true) {
					areDead++;
				}
			}
			// With totalStatic 4 and two cleaners, wave one leaves totalStatic at 2 and
			// alivestatic at 4 - 2 = 2. Wave two drops totalStatic to 0, so only the all-dead
			// branch below can settle it, which leaves alivestatic at 0.
			if(areDead == inPlayS && totalStatic != 0) {
				alivestatic -= inPlayS;
				Debug.Log("Total Cleaners Alive = "+alivestatic);
				inPlayS = 0;
			
			} else if(areDead == Cleaners.Length) {
				alivestatic -= inPlayS;
				Debug.Log("Total Cleaners Alive = "+alivestatic);
				inPlayS = 0;
			}
			
		}
	}
	
	public virtual void OnTriggerEnter(Collider theCollider) {
		
		if(theCollider.gameObject.tag == "Player") {
			Debug.Log("triggered cleaner Spawn");
			
			if(!triggered) {
				reStartEnemies();
				InvokeRepeating("Countdown", 1, 1);
				triggered = true;
			}
		}
	}
}
