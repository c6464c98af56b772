/*
 * Respawns a set of clone enemies on a one-second timer once Activate is called, rotating through
 * the child transforms of DynamicSpawns as spawn points. Start fills dynamicSpawnPoints from those
 * children; Countdown counts down and calls SpawnDynamic, which respawns only clones that are dead
 * and report canSpawn. A player collision plays one of three sounds the first time and marks the
 * spawner triggered.
 */
using UnityEngine;
using System;

[Serializable]
public class commanderCloneSpawner : MonoBehaviour {
	public int seconds = 3;
	private bool triggered = false;
	public GameObject clearFlash;
	public AudioClip clearSfx;

	public AudioClip spawnSfx1;
	public AudioClip spawnSfx2;
	public AudioClip spawnSfx3;
	
	private int inPlayS;
	private int inPlayD;
	private bool firstSpawnD = true;
	private bool firstSpawnS = true;
	public GameObject PlayerStopScript;
	public int StaticSeconds = 3;
	 public int DynamicSeconds = 2;
	public bool isActive = true;
	public int totalStatic = 4;
	public int totalDynamic = 4;
	public Transform DynamicSpawns;
	public GameObject[] dynamicSpawnPoints;
	 public GameObject[] dynamicMovePoints;
	public Transform StaticSpawns;
	public GameObject[] StaticPoints;
	public GameObject[] staticSpawnPoints;
	public GameObject[] DynamicPoints;
	public GameObject[] DynamicEnemy;
	public GameObject[] StaticEnemy;
	public bool spawnactive = true;
	public bool StaticSpawnActive = true;
	private int CurrentDynamicSpawn;
	private int CurrentStaticSpawn;
	public int NextCheckPoint;
	public int alivestatic;
	public int alivedynamic;
	public virtual void SpawnDynamic(){
		for(var i = 0;i<DynamicEnemy.Length;i++){
			// Precondition: DynamicPoints needs an entry for each index of DynamicEnemy, since
			// clone i gets waypoint group DynamicPoints[i]; a totalDynamic of zero stops all
			// spawning.
			if (!(DynamicEnemy[i].GetComponent(typeof(commanderCloneAI)) as commanderCloneAI).isAlive () && (DynamicEnemy[i].GetComponent(typeof(commanderCloneAI)) as commanderCloneAI).canISpawn () && totalDynamic != 0) {
				
				// Cycles downward through spawn points: with 3 points the indexes used are 2, 1,
				// 0, then 2 again.
				if (CurrentDynamicSpawn <= 0)
					CurrentDynamicSpawn = dynamicSpawnPoints.Length;
				CurrentDynamicSpawn--;
				(DynamicEnemy[i].GetComponent(typeof(commanderCloneAI)) as commanderCloneAI).reSpawn (DynamicPoints[i], dynamicSpawnPoints [CurrentDynamicSpawn].transform, 1, 1);
				Debug.Log ("Commander AI Clone Spawned");
			}
		}
	}
	
	public virtual void Countdown(){
		if (!isActive)
			CancelInvoke ("Countdown");
		
		// Starting from 3, the first spawn happens on the third call and later ones every 4 calls,
		// one call per second.
		if((seconds -= 1) <= 0) {	
			SpawnDynamic ();	
			Debug.Log ("Respawning AI Soldiers");
			seconds = 4;
		}
	}
	
	public virtual void Start(){
		var count = 0;
		dynamicSpawnPoints = new GameObject[DynamicSpawns.GetChildCount ()];
		count = 0;
		foreach (Transform child2 in DynamicSpawns){
			if (count < DynamicSpawns.GetChildCount ()) {
				
				dynamicSpawnPoints [count] = child2.gameObject;
				Debug.Log ("dynamic object assigned");
				count++;
			}
		}
		// Starting at the length makes the first spawn use the last child.
		CurrentDynamicSpawn = dynamicSpawnPoints.Length;
		Debug.Log ("Commander AI Spawner count " + seconds);
	}
	
	public virtual void Update(){
	}
	
	public virtual void Activate(){
		isActive = true;
		InvokeRepeating("Countdown", 1, 1 );
		triggered = true;
	}
	
	public virtual void OnCollisionEnter(Collision theCollision){
		if (theCollision.gameObject.tag == "Player") {

			if (!triggered) {
				// Range excludes 3, so 1 and 2 select the first two clips and 0 selects spawnSfx3.
				var ranNum = UnityEngine.Random.Range (0, 3);
				if (ranNum == 1)
					GetComponent<AudioSource>().PlayOneShot (spawnSfx1); else if (ranNum == 2)
					GetComponent<AudioSource>().PlayOneShot (spawnSfx2);
				else
					GetComponent<AudioSource>().PlayOneShot (spawnSfx3);
			}

			triggered = true;

		}
		
	}
	
	public virtual void Main(){}
}
