/*
 * Runs a small enemy as a frame-driven state machine: Update dispatches the handler for cnState
 * whenever working is false, and each handler sets the next state and clears working when done.
 * SpitMe marks it Activated, and touching the Floor then calls reSpawn, which starts the Hatch
 * state. From there it alternates between two move points, sometimes attacking on arrival. Hits or
 * GGF.RELICFIRING route through death, then isDying and isDead, which park it back at its starting
 * position until respawned.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CadaverNymph : MonoBehaviour
{
	public GameObject cadaverModel;
	public bool Activated;
	public GameObject shadow;

    public AudioClip attackSfx;
	public AudioClip deathSfx;

	public AudioClip hatchSfx;
	
	public GameObject playerBox;
	public int mySpeed = 8;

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

	/// <summary>
	/// Current state; Update reads it and the running handler replaces it before clearing working.
	/// </summary>
	private CNState cnState;
	private int oldCover;

	private string waypointName;
	private string myPosition;
	public string ani;
	public float deathOffset;
	private Vector3 spawnPos;
	private Quaternion spawnRot;

	public bool vulnerable;
	
	public Transform MovePoint1;
	public Transform MovePoint2;
	
	private Vector3 velocity = Vector3.zero;
	
	public bool working;
	
	
	/// <summary>
	/// Places it at SpawnPoint (if set) with the rotation saved in Start, facing the player, and
	/// queues Hatch; it stays invulnerable until the hatch animation ends.
	/// </summary>
	public void reSpawn() {
		vulnerable = false;
		cadaverModel.GetComponent<Renderer>().enabled = true;
		Alive = true;
        canSpawn = false;

        if (shadow)
        {
			shadow.GetComponent<Renderer>().enabled = true;
         }

        GetComponent<Rigidbody>().isKinematic = true;

        if (SpawnPoint)
            transform.position = SpawnPoint.transform.position;

        transform.rotation = spawnRot;

		lookAtPlayer();
        Debug.Log("ReSpawn Was Activated");
		
		cnState = CNState.Hatch;
		working = false;
		
    }
	
	public void ReSpawnAtPoint( Transform spawnPoint )
	{
		SpawnPoint = spawnPoint;
		reSpawn();
	}
	
	public void ReSpawnNoHatch( Transform spawnPoint )
	{
		SpawnPoint = spawnPoint;
		justSpawn();
	}
	
	/// <summary>
	/// Same setup as reSpawn but skips the hatch, becoming vulnerable at once and going straight to
	/// FindCover.
	/// </summary>
	public void justSpawn() {
		vulnerable = false;
		cadaverModel.GetComponent<Renderer>().enabled = true;
		Alive = true;
		canSpawn = false;

		if (shadow) {
			shadow.GetComponent<Renderer>().enabled = true;
		}

		GetComponent<Rigidbody>().isKinematic = true;

		if (SpawnPoint)
			transform.position = SpawnPoint.transform.position;

		transform.rotation = spawnRot;

		lookAtPlayer();
		Debug.Log("No Hatch ReSpawn Was Activated");

		vulnerable = true;
		GetComponent<Animation>().Play("cn_idle");

		cnState = CNState.FindCover;
		working = false;

	}
	
	public bool isAlive()
	{
		return Alive;
	}
	
	public void SpitMe()
	{
        cadaverModel.GetComponent<Renderer>().enabled = true;
        GetComponent<Animation>().Play("cn_spawn");
        Activated = true;
    }

	public bool canISpawn()
	{
		return canSpawn;
	}

	/// <summary>
	/// Waits the full cn_liftoff clip length before vulnerable turns on, so hits during the hatch
	/// are ignored by death.
	/// </summary>
	public IEnumerator Hatch()
	{
 		GetComponent<AudioSource>().PlayOneShot(hatchSfx);

		Debug.Log ("I should be hatching!");
		GetComponent<Animation>().Play("cn_liftoff");
		yield return new WaitForSeconds(GetComponent<Animation>()["cn_liftoff"].length);

		vulnerable = true;
		cnState = CNState.FindCover;
		working = false;
	}

	public IEnumerator Idle()
	{
		Debug.Log ("I'm, Idle!");
		GetComponent<Animation>().Play("cn_idle");

		yield return new WaitForSeconds(GetComponent<Animation>()["cn_idle"].length);

		cnState = CNState.FindCover;
		working = false;
	}

	public void getCoverPoint()
	{
		// Alternates targets; when TargetWaypoint is still unset (first call), it picks
		// MovePoint1.
		if(TargetWaypoint == MovePoint1){
				TargetWaypoint = MovePoint2;
			}

			else TargetWaypoint = MovePoint1;
		
		GetComponent<Animation>().Play("cn_idle");
		
		cnState = CNState.MoveTo;
		working = false;
		
	}

	public IEnumerator Attack()
	{
		lookAtPlayer();
		GetComponent<AudioSource>().PlayOneShot(attackSfx);
		GetComponent<Animation>().Play("cn_attack");

		yield return new WaitForSeconds(GetComponent<Animation>()["cn_attack"].length);

		cnState = CNState.FindCover;
		working = false;
	}

	public void moveTo()
	{
		// Called once per dispatch, so it advances one SmoothDamp step per frame until within 1.2
		// units of the target.
		float distance = Vector3.Distance(transform.position, TargetWaypoint.transform.position);

		if (distance <= 1.2f)
		{
			// Integer Random.Range excludes the maximum, so this yields 1 or 2, giving an attack
			// about half the time.
			int atkChance = Random.Range(1,3);

			if (atkChance == 1) cnState = CNState.Attack;

			else cnState = CNState.FindCover;
		}
		else
		{
			transform.position = Vector3.SmoothDamp(transform.position , TargetWaypoint.transform.position , ref velocity , 0.7f);

			lookAtPlayer();
		}
		working = false;
	}
	
	public void OnCollisionEnter(Collision theCollision)
    {
        if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "Player" || theCollision.gameObject.tag == "EXPLODER" || theCollision.gameObject.tag == "RBOM")
        {
            death();
        }
	   
        // Activated is set only by SpitMe, so only a spat-out nymph hatches on landing.
        if (theCollision.gameObject.tag == "Floor" && Activated)
        {
            Activated = false;
            reSpawn();
            Debug.Log("Cadaver Was Activated!");
        }
	}
	
	public void stopAndPop()
	{
		if (Alive) cnState = CNState.NewCover;
		working = false;
	}

	public void shootBullet(float iniDelay , float fireDelay , int numberofShots)
	{
 	}

	public void lookAtPlayer()
	{
		Vector3 targetPos = playerBox.transform.position - this.transform.position;
    	// Zeroing the height difference keeps the rotation to a turn about the vertical axis.
    	targetPos.y = 0;
    	Quaternion rotation  = Quaternion.LookRotation(targetPos);
    	this.transform.rotation = rotation; 

	}
	
	public void death()
	{
	   // Ignored while hatching or already dead; vulnerable is set by Hatch or justSpawn.
	   if (vulnerable && Alive) {
			if (shadow) shadow.GetComponent<Renderer>().enabled = false;

			Debug.Log("cn death animation");
			// Cancels any pending Hatch, Idle or Attack wait, which would otherwise overwrite
			// cnState with FindCover after this.
			StopAllCoroutines();

			Alive = false;
			GGF.TotalKills++;

			GetComponent<AudioSource>().PlayOneShot(deathSfx);

			cnState = CNState.IsDying;
			working = false;
		}
	}

	public IEnumerator isDying()
	{
		// With integer bounds 1 and 2 the result is always 1, so the clip played is cn_death01.
		int rnddeath = Random.Range(1,2);

		GetComponent<Animation>().Play("cn_death0" + rnddeath);
		yield return new WaitForSeconds(GetComponent<Animation>()["cn_death0" + rnddeath].length);

		cnState = CNState.IsDead;
		working = false;
	}
	
	public void isDead()
	{
		// The canSpawn guard makes the reset happen once; working is left true here, so Update
		// dispatches nothing more until reSpawn, justSpawn or reStart clear it.
		if (!canSpawn) {
			Activated = false;
			canSpawn = true;
			transform.position = spawnPos;
			cadaverModel.GetComponent<Renderer>().enabled = false;
		}
	}
	
	public void Awake()
	{
		// The target is whatever carries the MainCamera tag, used by lookAtPlayer.
		playerBox = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public void Start ()
	{
		// Saved pose is reused by isDead to return the body and by reSpawn and justSpawn for the
		// rotation.
		spawnPos = transform.position;
		spawnRot = transform.rotation;

		Alive = false;
		canSpawn = true;
		cnState = CNState.Donothing;
	}
	
	public void reStart()
	{
		Alive = false;
        canSpawn = true;
        cnState = CNState.Donothing;
        GetComponent<Animation>().Play("cn_spawn");
		working = false;
	}
	
	public void Update()
	{
		// Checked every frame before dispatch, so relic fire kills any living, vulnerable nymph
		// regardless of state.
		if (Alive && GGF.RELICFIRING) death();

		if (!working) {
			working = true;
			switch (cnState) {
				case CNState.FindCover:
					StartCoroutine("getCoverPoint");
					break;
				case CNState.Idle:
					StartCoroutine("Idle");
					break;
				case CNState.Attack:
					StartCoroutine("Attack");
					break;
				case CNState.MoveTo:
					StartCoroutine("moveTo");
					break;
				case CNState.Hatch:
					StartCoroutine("Hatch");
					break;
				case CNState.IsDying:
					StartCoroutine("isDying");
					break;
				case CNState.NewCover:
					StartCoroutine("newCover");
					break;
                case CNState.IsDead:
                    isDead();
                    Debug.Log("State IsDead fired off");
                    break;
                case CNState.Donothing:
                    break;
			}
		}
	}
	
}
