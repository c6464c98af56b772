/*
 * Drives one enemy as a state machine that Update polls. Whenever working is false, Update sets it
 * and dispatches on lcState, and each handler sets the next state and clears working when done. A
 * hatching respawn plays wakeup before the enemy becomes vulnerable, while the no-hatch respawn
 * goes straight to FindCover. After that it moves between two points and, on each arrival,
 * randomly attacks or moves on. death() either explodes it or queues a hurt reaction that costs 25
 * HP. After an explosion it passes through IsDying to IsDead and becomes spawnable again.
 */
using UnityEngine;
using System.Collections;

public class lasercleaner : MonoBehaviour {
	
	public GameObject[] MeshObjects;
	public bool Activated;
	public AudioClip attackSfx;
	public AudioClip deathSfx;
	public AudioClip hitSfx;
	public AudioClip hatchSfx;
	
	/// <summary>
	/// Awake sets this to the object tagged MainCamera, and aiming and bullets both use it.
	/// </summary>
	public GameObject playerBox;
	
	public int mySpeed = 8;
	/// <summary>
	/// Toggled between MovePoint1 and MovePoint2 by getCoverPoint. It starts as null, so the first
	/// move goes to MovePoint1.
	/// </summary>
	private Transform TargetWaypoint;
	private Transform oldWayPoint;
	private Transform wayPointGroup;
	private GameObject[] dynamicPoints;
	/// <summary>
	/// Spawners treat Alive false together with canSpawn true as ready to respawn.
	/// </summary>
	public bool Alive;
	public bool canSpawn;
	public Transform SpawnPoint;
	public GameObject Stinger;
	public Transform gunMuzzle;
	public BoxCollider boxCollider;
	
	private LCState lcState;
	private int oldCover;
	private string waypointName;
	private string myPosition;
	public string ani;
	public float deathOffset;
	/// <summary>
	/// Captured in Start. The body is parked here on death, and every respawn reuses spawnRot
	/// before turning to face playerBox.
	/// </summary>
	private Vector3 spawnPos;
	private Quaternion spawnRot;
	public bool vulnerable;
	
	public Transform MovePoint1;
	public Transform MovePoint2;
	public GameObject[] HitBoxes;
	
	
	public GameObject bulletManager;
	public GameObject muzzleFlash;
	public AudioClip mgSfx;
	
	/// <summary>
	/// SmoothDamp state carried across frames. Respawns do not reset it.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	
	/// <summary>
	/// Full HP restored on each spawn. Each hurt takes 25, so 75 survives two hurts and explodes on
	/// the third.
	/// </summary>
	public int myHp = 75;
	public int HP = 75;
	/// <summary>
	/// While set, non-explosive hits are ignored. getCoverPoint and the respawns clear it.
	/// </summary>
	public bool isHurt;
	
	public GameObject Gib;
	
	/// <summary>
	/// Busy flag for the Update dispatcher. Update starts nothing new until a handler clears it.
	/// </summary>
	public bool working;
	
	
	/// <summary>
	/// Full reset for a hatching spawn. It moves to SpawnPoint only if one is set and then queues
	/// Hatch.
	/// </summary>
	public virtual void reSpawn() {
		vulnerable = false;
		isHurt = false;
		for (int i=0; i<MeshObjects.Length; i++) MeshObjects[i].GetComponent<Renderer>().enabled = true;
		for (int i=0; i<HitBoxes.Length; i++) ((laserCleanerHitbox)HitBoxes[i].GetComponent(typeof(laserCleanerHitbox))).reset();
		HP = myHp;
		Alive = true;
		canSpawn = false;
		if (SpawnPoint) transform.position = SpawnPoint.transform.position;
		transform.rotation = spawnRot;
		lookAtPlayer();
		Debug.Log("ReSpawn Was Activated");
		lcState = LCState.Hatch;
		working = false;
	}
	 
	public virtual void ReSpawnAtPoint(Transform spawnPoint) {
		SpawnPoint = spawnPoint;
		reSpawn();
	}
	
	public virtual void ReSpawnNoHatch(Transform spawnPoint) {
		SpawnPoint = spawnPoint;
		justSpawn();
	}

    public virtual bool AmIHurt()
    {
        return isHurt;
    }

	/// <summary>
	/// Same reset as reSpawn without the hatch: the enemy is vulnerable at once, plays idle, and
	/// goes straight to FindCover.
	/// </summary>
	public virtual void justSpawn() {
		vulnerable = false;
		isHurt = false;
		for (int i=0; i<MeshObjects.Length; i++) MeshObjects[i].GetComponent<Renderer>().enabled = true;
		for (int i=0; i<HitBoxes.Length; i++) ((laserCleanerHitbox)HitBoxes[i].GetComponent(typeof(laserCleanerHitbox))).reset();
		HP = myHp;
		Alive = true;
		canSpawn = false;
		if (SpawnPoint) transform.position = SpawnPoint.transform.position;
		transform.rotation = spawnRot;
		lookAtPlayer();
		Debug.Log("Laser Cleaner No Hatch ReSpawn Was Activated");
		vulnerable = true;
		GetComponent<Animation>().Play("idle");
		lcState = LCState.FindCover;
		working = false;
		
	}

    public virtual bool isAlive()
    {
        return Alive;
    }
	
	/// <summary>
	/// Only shows the meshes and plays cn_spawn. Alive, HP and the state machine are left as they
	/// are.
	/// </summary>
	public virtual void SpitMe() {
		for (int i=0; i<MeshObjects.Length; i++) MeshObjects[i].GetComponent<Renderer>().enabled = true;
		GetComponent<Animation>().Play("cn_spawn");
		Activated = true;
	}

    public virtual bool canISpawn()
    {
        return canSpawn;
    }
	
	/// <summary>
	/// working stays set for the length of the wakeup clip, so Update starts nothing else until the
	/// enemy is vulnerable.
	/// </summary>
	public virtual IEnumerator Hatch() {
		GetComponent<AudioSource>().PlayOneShot(hatchSfx);
		Debug.Log("Cleaner Spawning");
		GetComponent<Animation>().Play("wakeup");
		yield return new WaitForSeconds(GetComponent<Animation>()["wakeup"].length);
		vulnerable = true;
		lcState = LCState.FindCover;
		working = false;
	}
	
	public virtual IEnumerator Idle() {
		Debug.Log("I'm, Idle!");
		GetComponent<Animation>().Play("idle");
		yield return new WaitForSeconds(GetComponent<Animation>()["idle"].length);
		lcState =LCState.FindCover;
		working = false;
	}
	
	public virtual void getCoverPoint() {
		if (TargetWaypoint == MovePoint1) {
			TargetWaypoint = MovePoint2;
			GetComponent<Animation>().Play("dodge2");
		}
		else {
			TargetWaypoint = MovePoint1;
			GetComponent<Animation>().Play("dodge1");
		}
		isHurt = false;
		lcState = LCState.MoveTo;
		working = false;
	}
	

	/// <summary>
	/// With Attack's arguments (2.0, 0.2, 2), the shots fire at 2.2 s and 2.4 s. The burst is its
	/// own coroutine, so only StopAllCoroutines cuts it short.
	/// </summary>
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots) {
		Debug.Log("lc shooting");
		yield return new WaitForSeconds(iniDelay);
		for (int i=0; i<numberofShots; i++) {
			Debug.Log("Shooting Bullet " + i);
			yield return new WaitForSeconds(fireDelay);
			((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, playerBox);

			((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
			GetComponent<AudioSource>().PlayOneShot(mgSfx);
		}
	}
	
	public virtual IEnumerator Attack() {
		lookAtPlayer();
		GetComponent<AudioSource>().PlayOneShot(attackSfx);
		GetComponent<Animation>().Play("fire");
		StartCoroutine(shootBullet(2.0f, .2f, 2));
		// The state returns to FindCover after the fire clip, even if the burst is still waiting
		// to fire.
		yield return new WaitForSeconds(GetComponent<Animation>()["fire"].length);
		lcState = LCState.FindCover;
		working = false;
	}
	
	/// <summary>
	/// Takes one SmoothDamp step per dispatch until it is within 0.2 units. Then Random.Range(1, 3)
	/// returns 1 or 2, an even chance of Attack or another FindCover.
	/// </summary>
	public virtual void moveTo() {
		var dis = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		
		if (dis <= .2f) {
			int randomNum = UnityEngine.Random.Range(1, 3);
			if (randomNum == 1) lcState = LCState.Attack;
			else lcState = LCState.FindCover;
		}
		else {
			transform.position = Vector3.SmoothDamp(transform.position,TargetWaypoint.transform.position, ref velocity, .7f);
			lookAtPlayer();
		}
		working = false;
	}
	
	public virtual void stopAndPop() {
		if (Alive) lcState = (LCState.NewCover);
		working = false;
	}
	
	public virtual void lookAtPlayer() {
		var targetDir = playerBox.transform.position - transform.position;
		// Zeroing y keeps the turn about the vertical axis only.
		targetDir.y = 0;
		transform.rotation = Quaternion.LookRotation(targetDir);
	}
	
	/// <summary>
	/// Type 1 explodes at once. Any other type queues the hurt state unless a hurt reaction is
	/// already under way.
	/// </summary>
	public virtual void death(int type) {
		if (type==1) explode();
		else if (!isHurt) {
			lcState = LCState.isHurt;
			working = false;
		}
	}
	
	public virtual IEnumerator IsHurt() {
		if (!isHurt) {
			isHurt = true;
			HP -= 25;
			GetComponent<AudioSource>().PlayOneShot(hitSfx);
			// If this explodes the enemy, Alive is false afterwards, so the state stays at IsDying
			// instead of returning to FindCover.
			if (HP <= 0) explode();
			
			int randomHit = UnityEngine.Random.Range(1, 3);
			if (randomHit == 1) {
				GetComponent<Animation>().Play("hit1");
				yield return new WaitForSeconds(GetComponent<Animation>()["hit1"].length);
			}
			else {
				GetComponent<Animation>().Play("hit2");
				yield return new WaitForSeconds(GetComponent<Animation>()["hit2"].length);
			}
			if (Alive) {
				lcState = LCState.FindCover;
				working = false;
			}
		}
	}
	
	/// <summary>
	/// Moves the gib effect to the current spot before parking the body at spawnPos.
	/// StopAllCoroutines drops any pending state change or shot. canSpawn stays false until the
	/// IsDead state runs.
	/// </summary>
	public virtual void explode() {
		Alive = false;
		for (int i=0; i<HitBoxes.Length; i++) ((laserCleanerHitbox)HitBoxes[i].GetComponent(typeof(laserCleanerHitbox))).disable();
		Debug.Log("gib's ahoy!");
		for (int i=0; i<MeshObjects.Length; i++) MeshObjects[i].GetComponent<Renderer>().enabled = false;
		if (Gib) {
			Gib.transform.position = transform.position;
			((Gibs)Gib.gameObject.GetComponent(typeof(Gibs))).splat();			
		}
		transform.position = spawnPos;
		StopAllCoroutines();
		lcState = LCState.IsDying;
		working = false;
	}
	
	public virtual void isDying() {
		lcState = (LCState.IsDead);
		working = false;
	}
	
	/// <summary>
	/// Does not clear working, so the dispatcher stays idle here until reSpawn, justSpawn or
	/// reStart clears it.
	/// </summary>
	public virtual void isDead() {
		if (!canSpawn) {
			Activated = false;
			canSpawn = true;
			transform.position = spawnPos;
		}
	}
	
	public virtual void Awake () {
		playerBox = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	/// <summary>
	/// Leaves the enemy dead but spawnable in Donothing, waiting for a spawner.
	/// </summary>
	public virtual void Start () {
		HP = myHp;
		spawnPos = transform.position;
		spawnRot = transform.rotation;
		Alive = false;
		canSpawn = true;
		lcState = LCState.Donothing;
	}
	
	public virtual void reStart () {
		Alive = false;
		canSpawn = true;
		lcState = LCState.Donothing;
		GetComponent<Animation>().Play("wakeup");
		working = false;
	}
	
	public virtual void Update () {
		// Any living instance explodes on every frame the relic flag is raised, before the
		// dispatch.
		if (Alive && GGF.RELICFIRING) explode();
		if (!working) {
			working = true;
			switch(lcState) {
				case LCState.FindCover : StartCoroutine("getCoverPoint");break;
				case LCState.Idle : StartCoroutine("Idle"); break;
				case LCState.Attack : StartCoroutine("Attack"); break;
				case LCState.MoveTo : StartCoroutine("moveTo"); break;
				case LCState.Hatch : StartCoroutine("Hatch"); break;
				case LCState.IsDying : isDying(); break;	
				// Stopping the running coroutines first lets the hurt reaction replace whatever
				// state was in progress.
				case LCState.isHurt : StopAllCoroutines(); StartCoroutine("IsHurt"); break;
				case LCState.NewCover : StartCoroutine("newCover"); break;
				case LCState.IsDead : isDead(); Debug.Log("State IsDead fired off"); break;
				case LCState.Donothing : break;
			}
		}
	}
}
