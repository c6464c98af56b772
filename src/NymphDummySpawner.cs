/*
 * Once the player enters the trigger, Update starts a CountUp coroutine every frame. CountUp
 * counts whole seconds, and every spawnEvery seconds it respawns each nymph toward its matching
 * EndPoints entry, two seconds apart. This goes on until totalspawned reaches SpawnUntil and
 * triggered is cleared.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NymphDummySpawner : MonoBehaviour {
	
	public GameObject[] Nymphs;
	public Transform SpawnPoint;
	public GameObject[] EndPoints;
	public int spawnEvery = 4;
	public int sec;
	public float timer;
	public int SpawnUntil = 6;
	private int totalspawned;
	public bool triggered;
	
	public virtual void Start() {
	}
	
	public virtual IEnumerator CountUp() {
		if(totalspawned >= SpawnUntil) {
			triggered = false;
		}
		timer = timer + Time.deltaTime;
		if(timer >= 1) {
			sec++;
			timer = 0;
			if(sec == spawnEvery) {
				for(var i = 0; i < Nymphs.Length; i++) {
					((NymphDummy)Nymphs[i].GetComponent(typeof(NymphDummy))).ReSpawnNoHatch(SpawnPoint, EndPoints[i]);
					yield return new WaitForSeconds(2);
					totalspawned++;
				}
				sec = 0;
			}
		}
	}
	
	public virtual void Update() {
		
		if(triggered) {
			StartCoroutine(CountUp());
		}
	}
	
	public virtual void OnTriggerEnter(Collider theCollision) {
		if(theCollision.gameObject.tag == "Player") {
			if(!triggered) {
				triggered = true;
			}
		}
	}
}
