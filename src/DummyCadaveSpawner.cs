/*
 * Sends a group of cadavers toward EndPoints when the player enters the trigger, with cadaver i
 * going to EndPoints[i]. It either spawns them all once, or spawns waves every spawnEvery seconds
 * until SpawnUntil cadavers have gone out.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class DummyCadaveSpawner : MonoBehaviour {
	public GameObject[] Cad;
	public Transform SpawnPoint;
	public Transform[] EndPoints;
	public bool spawnOnce = false;
	public int spawnEvery = 4;
	public int sec =0;
	public float timer = 0;
	public int SpawnUntil = 6;
	int totalspawned = 0;
	public bool triggered = false;
	bool triggered2 = false;
	public void Start () {
	}
	/// <summary>
	/// Update starts a new copy every frame. Each copy just adds its frame time until sec reaches
	/// spawnEvery, then spawns one wave 0.4 s apart. Example: 3 cadavers with SpawnUntil 6 give two
	/// waves.
	/// </summary>
	public IEnumerator CountUp(){
		if(totalspawned >= SpawnUntil){ triggered = false;}
		timer += Time.deltaTime;
		
		if(timer >= 1){
			sec++;
			timer = 0;	
			if(sec == spawnEvery){
				for(int i=0; i < Cad.Length; i++){
					Cad[i].GetComponent<feedingcadaver>().respawnAndMove(SpawnPoint, EndPoints[i], true);
					yield return new WaitForSeconds(0.4f);
					totalspawned++;
				}
					sec = 0;				
			}
		}
	}
	public void spawnONCE(){
		for(int i=0; i < Cad.Length; i++){
			Cad[i].GetComponent<feedingcadaver>().respawnAndMove(SpawnPoint, EndPoints[i], false);
		}
	}
	public void Update () {
		if(!spawnOnce && triggered){
			StartCoroutine(CountUp());
		}
	}
	public void OnTriggerEnter(Collider theCollision){
		if(theCollision.gameObject.tag == "Player" && !triggered){
			if(spawnOnce){
				spawnONCE();
			}
			triggered = true;
		}
	}
}
