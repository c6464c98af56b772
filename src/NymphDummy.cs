/*
 * Drives one enemy through a state machine. Update dispatches on dnstate only while working is
 * false and sets working true first; each handler sets the next state and clears working, so one
 * step runs at a time. Spawners enter through reSpawn (hatch, then cover), ReSpawnNoHatch (move
 * straight to a given box) or justSpawn, and they read isAlive and canISpawn. A bullet, player or
 * EXPLODER collision calls death. That leads through the dying animation to isDead, which hides
 * the model at its start position so it can spawn again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NymphDummy : MonoBehaviour {
	
	public bool Scene1Helper;
	public GameObject cadaverModel;
	public bool Activated;
	public GameObject shadow;
	public AudioClip attackSfx;
	public AudioClip deathSfx;
	public AudioClip hatchSfx;
	public GameObject playerBox;
	public int mySpeed= 8;
	/// <summary>
	/// This is the target that moveTo heads for, and getCoverPoint flips it between MovePoint1 and
	/// MovePoint2.
	/// </summary>
	private Transform TargetWaypoint;
	private Transform oldWayPoint;
	private Transform wayPointGroup;
	private GameObject[] dynamicPoints;
	public bool Alive;
	public bool canSpawn;
	public Transform SpawnPoint;
	public GameObject Stinger;
	private Transform gunMuzzle;
	public BoxCollider boxCollider;
	private DNState dnstate;
	private int oldCover;
	private string waypointName;
	private string myPosition;
	public string ani;
	public float deathOffset;
	/// <summary>
	/// Both values are recorded in Start. reSpawn and justSpawn restore spawnRot, and isDead
	/// returns the enemy to spawnPos.
	/// </summary>
	private Vector3 spawnPos;
	private Quaternion spawnRot;
	
	public bool vulnerable;
	
	public Transform MovePoint1;
	public Transform MovePoint2;
	private Vector3 velocity = Vector3.zero;
	public bool working;
	
	public virtual void reSpawn() {
		vulnerable = false;
		 cadaverModel.GetComponent<Renderer>().enabled = true;
		 Alive = true;
		 canSpawn = false;
		 GetComponent<Rigidbody>().isKinematic = true;
		
		 if(SpawnPoint) {
		
			 this.transform.position = SpawnPoint.transform.position;
			 
		 }
		 this.transform.rotation = spawnRot;
		lookAtPlayer();
		Debug.Log("ReSpawn Was Activated");
		dnstate = DNState.Hatch;
		working = false;
	}
	
	public virtual void ReSpawnAtPoint(Transform spawnPoint) {
		SpawnPoint = spawnPoint;
			
		
		reSpawn();
	}
	
	public virtual void ReSpawnNoHatch(Transform spawnPoint, GameObject PlayerBox) {
		SpawnPoint = spawnPoint;
		// Both move points are set to the same box, so the toggle in getCoverPoint keeps the
		// target fixed.
		MovePoint1 = PlayerBox.transform;
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		
		MovePoint2 = PlayerBox.transform;
		transform.position = SpawnPoint.position;
		TargetWaypoint = MovePoint2;
		playerBox = PlayerBox;
		// Unlike reSpawn, this path skips Hatch, so the enemy can be killed at once.
		vulnerable = true;
		Alive = true;
		GetComponent<Animation>().Play("cn_idle");
		dnstate = DNState.MoveTo;
		working = false;
	}
	
	public virtual void justSpawn() {
		vulnerable = false;
		 cadaverModel.GetComponent<Renderer>().enabled = true;
		 Alive = true;
		 canSpawn = false;
		 
		if(shadow) {
			shadow.GetComponent<Renderer>().enabled = true;
		}
		 GetComponent<Rigidbody>().isKinematic = true;
		 if(SpawnPoint) {
		
			 this.transform.position = SpawnPoint.transform.position;
			 
		 }
		 this.transform.rotation = spawnRot;
		lookAtPlayer();
		Debug.Log("No Hatch ReSpawn Was Activated");
		vulnerable = true;
		GetComponent<Animation>().Play("cn_idle");
		dnstate = DNState.FindCover;
		working = false;
	}
	
	public virtual bool isAlive() {
		return Alive;
	}
	
	public virtual void SpitMe() {
		cadaverModel.GetComponent<Renderer>().enabled = true;
		GetComponent<Animation>().Play("cn_spawn");
		Activated = true;
	}
	
	public virtual bool canISpawn() {
		return canSpawn;
	}
	
	public virtual IEnumerator Hatch() {
		GetComponent<AudioSource>().PlayOneShot(hatchSfx);
		Debug.Log("I should be hatching!");
		GetComponent<Animation>().Play("cn_liftoff");
		// Waiting for the clip's length keeps the enemy invulnerable until the liftoff ends.
		yield return new WaitForSeconds(GetComponent<Animation>()["cn_liftoff"].length);
		vulnerable = true;
		dnstate = DNState.FindCover;
		working=false;
	}
	
	public virtual void Scene1(int scene) {
		cadaverModel.GetComponent<Renderer>().enabled = true;
		if(scene == 0) {
			GetComponent<Animation>().Play("escape");
		} else {
			GetComponent<Animation>().Play ("escape2");	
		}
	}
	
	public virtual IEnumerator Scene2(Transform spawnPoint) {
		cadaverModel.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		this.gameObject.transform.position = spawnPoint.position;
		GetComponent<Animation>().Play ("escape2");
	}
	
	public virtual IEnumerator Idle() {
		Debug.Log("I'm, Idle!");
		GetComponent<Animation>().Play("cn_idle");
		yield return new WaitForSeconds(GetComponent<Animation>()["cn_idle"].length);
		dnstate = DNState.FindCover;
		working=false;
	}
	
	public virtual void getCoverPoint() {
		// If TargetWaypoint matches neither point, the enemy starts toward MovePoint1.
		if(TargetWaypoint == MovePoint1) {
			TargetWaypoint = MovePoint2;
		} else {
			TargetWaypoint = MovePoint1;
		}
		
		GetComponent<Animation>().Play("cn_idle");
		dnstate = DNState.MoveTo;
		working=false;
	}
	
	public virtual IEnumerator Attack() {
		lookAtPlayer();
		GetComponent<AudioSource>().PlayOneShot(attackSfx);
		GetComponent<Animation>().Play("cn_attack");
		yield return new WaitForSeconds(GetComponent<Animation>()["cn_attack"].length);
		dnstate = DNState.FindCover;
		working = false;
		
	}
	
	public virtual void moveTo() {
		var distance = Vector3.Distance(this.transform.position, TargetWaypoint.transform.position);
		if(!(distance <= 0.2f)) {
			
			// Lerp moves t times the gap, and t is deltaTime*mySpeed/distance, so each frame
			// covers mySpeed*deltaTime units at any distance. With mySpeed 8 and a 0.02 second
			// frame, that is 0.16 units; once the gap is smaller, t exceeds 1 and Lerp lands on
			// the target.
			this.transform.position = Vector3.Lerp(this.transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed/distance);
			lookAtPlayer();
		}
		// The state stays MoveTo, so clearing working repeats this step every frame until another
		// call changes dnstate.
		working = false;
		
	}
	
	
	
	
	
	public virtual void OnCollisionEnter(Collision theCollision) {
		
		if(theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "Player" || theCollision.gameObject.tag == "EXPLODER") {
			death();
		}
		
		// SpitMe sets Activated, so the first floor contact after it triggers a full respawn with
		// a hatch.
		if(theCollision.gameObject.tag == "Floor" && Activated == true) {
			Activated = false;
			reSpawn();
			Debug.Log ("Cadaver Was Activated!");
		}
	}
	
	public virtual void stopAndPop() {
		if(Alive) {
			dnstate = DNState.NewCover;
		}
		working = false;
	}
	
	public virtual void shootBullet(float iniDelay, float fireDelay, int numberofShots) {
	}
	
	public virtual void lookAtPlayer() {
		var turnBox = playerBox.transform.position - this.transform.position;
    	// Zeroing the height difference limits the turn to yaw only.
    	turnBox.y = 0;
    	this.transform.rotation = Quaternion.LookRotation(turnBox);
		
	}
	
	public virtual void death() {
			// Only a vulnerable, living enemy dies, so hits during Hatch or while inactive are
			// ignored.
			if(vulnerable && Alive) {
				if(shadow) {
					shadow.GetComponent<Renderer>().enabled = false;
				}
				Debug.Log ("cn death animation");
				// Stopping coroutines keeps an unfinished Hatch, Idle or Attack from later
				// overwriting the IsDying state.
				StopAllCoroutines();
				Alive = false;
				GetComponent<AudioSource>().PlayOneShot ( deathSfx );
				dnstate = DNState.IsDying;
				working = false;
			}
	}
	
	public virtual IEnumerator isDying() {
		
		// Integer Random.Range excludes 2, so rnddeath is 1 and the clip played is cn_death01.
		var rnddeath = Random.Range(1, 2);
		GetComponent<Animation>().Play("cn_death0"+rnddeath);
		yield return new WaitForSeconds(GetComponent<Animation>()["cn_death0"+rnddeath].length);
		dnstate = DNState.IsDead;
		working = false;
	}
	
	public virtual void isDead() {
		// isDead does not clear working, so Update calls it only once per death, and the canSpawn
		// check also blocks repeats.
		if(!canSpawn) {
			Activated = false;
			canSpawn = true;
			this.transform.position = spawnPos;
			cadaverModel.GetComponent<Renderer>().enabled = false;	
		}
	}
	
	public virtual void Awake() {
		// The object tagged MainCamera becomes the target that lookAtPlayer turns toward, and it
		// is found in Awake, before any Start runs.
		playerBox = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	public virtual void Start() {
		spawnPos = this.transform.position;
		spawnRot = this.transform.rotation;
		Alive = false;
		canSpawn = true;
		
		
		if(Scene1Helper) {
			cadaverModel.GetComponent<Renderer>().enabled = false;
		}
		dnstate = DNState.Donothing;
	}
	
	public virtual void reStart() {
		Alive = false;
		canSpawn = true;
		dnstate = DNState.Donothing;
		GetComponent<Animation>().Play("cn_spawn");
		working = false;
	}
	
	public virtual void Update() {
		
		if(!working) {
			working = true;
			var state = (dnstate);
			if(state == DNState.FindCover) {
				StartCoroutine("getCoverPoint");
			} else if(state == DNState.Idle) {
				StartCoroutine("Idle");
			} else if(state == DNState.Attack) {
				StartCoroutine("Attack");
			} else if(state == DNState.MoveTo) {
				StartCoroutine("moveTo");
			} else if(state == DNState.Hatch) {
				StartCoroutine("Hatch");
			} 
			else if(state == DNState.IsDying) {
				StartCoroutine("isDying");
			} else if(state == DNState.NewCover) {
				StartCoroutine("newCover");
			} else if(state == DNState.IsDead) {
				isDead();
				Debug.Log("State IsDead fired off");
			} else if(state == DNState.Donothing) {
				//do nothing
			}
		}
		
	}
}
