/*
 * Holds Unity MonoBehaviours that spawn enemies and run simple enemy behaviour. NymphSpawner
 * starts a coroutine on the first Player trigger entry and respawns each nymph at the spawn point
 * with the same index. RedSpawner ticks a countdown once a second and, when it reaches zero,
 * respawns dead TerroristAI objects until an enemy budget is spent. RedTerrorist moves toward a
 * target in Update, then goes to cover and repeats a pop-up shooting coroutine. RocketSoldier runs
 * a state machine from Update, where the working flag lets a new state action start only after the
 * previous one has cleared it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Nymph spawner.
/// </summary>
[Serializable]
public class NymphSpawner : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start()
	{
	}


	/// <summary>
	/// Paired with Nymphs by index, so it needs at least as many entries as Nymphs.
	/// </summary>
	public GameObject[] SpawnPoints;


	public GameObject[] Nymphs;


	/// <summary>
	/// Set on the first Player entry so the spawn coroutine runs at most once.
	/// </summary>
	public bool triggered;


	/// <summary>
	/// When true, every nymph is placed without hatching and without the pause between them.
	/// </summary>
	public bool dontHatch;


	public float spawnPause;

	public NymphSpawner()
	{
		spawnPause = 0.1f;
	}

	/// <summary>
	/// Example with three hatching nymphs and the 0.1 pause: spawns happen at 0, 0.1 and 0.2
	/// seconds, and the coroutine ends at 0.3.
	/// </summary>
	public virtual IEnumerator spawn()
	{
		for (int i = 0; i < Nymphs.Length; ++i)
		{
			if (dontHatch)
			{
				((CadaverNymph)Nymphs[i].GetComponent(typeof(CadaverNymph))).ReSpawnNoHatch(SpawnPoints[i].transform);
				// Skipping the wait puts all no-hatch nymphs in place within one frame.
				continue;
			}
			((CadaverNymph)Nymphs[i].GetComponent(typeof(CadaverNymph))).ReSpawnAtPoint(SpawnPoints[i].transform);
			yield return new WaitForSeconds(spawnPause);
		} 
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player")
		{
			Debug.Log("triggered Nymph Spawn");
			// The log line above fires on every Player entry, but the spawn starts only once.
			if (!triggered)
			{
				StartCoroutine(spawn());
				triggered = true;
			}
		}
	}
	public virtual void Main()
	{
	}
}

/// <summary>
/// Red spawner.
/// </summary>
[Serializable]
public class RedSpawner : MonoBehaviour
{
	/// <summary>
	/// Ticks left before the next SpawnEnemy call; it starts at 3 and is reset to 5 after each
	/// spawn.
	/// </summary>
	public int seconds;


	public bool isActive;


	public List<Transform> spawnPoints2;


	public List<GameObject> wayPoints2;


	public List<GameObject> enemiesInPlay;


	public List<GameObject> openPoints2;


	/// <summary>
	/// Remaining respawn budget, lowered by one for each enemy respawned.
	/// </summary>
	public int totalenemies;


	public Transform[] SpawnPoints;


	public Transform[] WayPoints;


	/// <summary>
	/// Paired by index with SpawnPoints and WayPoints, which must be at least as long.
	/// </summary>
	public GameObject[] redT;


	public bool spawnactive;

	public RedSpawner()
	{
		// Variable Initializers
		this.seconds = 3;
		this.spawnPoints2 = new List<Transform>();
		this.totalenemies = 10;
		this.spawnactive = true;
	}

	/// <summary>
	/// Respawns every redT entry that is dead and allowed to spawn while budget remains. Because
	/// the loop re-checks totalenemies, a budget of 1 with three eligible enemies respawns only the
	/// first.
	/// </summary>
	public virtual void SpawnEnemy()
	{
		if (totalenemies != 0)
		{
			for (int i = 0; i < redT.Length; ++i)
			{
				if (!((TerroristAI)redT[i].GetComponent(typeof(TerroristAI))).isAlive() && ((TerroristAI)redT[i].GetComponent(typeof(TerroristAI))).canISpawn() && totalenemies != 0)
				{
					totalenemies--;
					((TerroristAI)redT[i].GetComponent(typeof(TerroristAI))).reSpawn(SpawnPoints[i], WayPoints[i], 1, 1);
				}
			}
		}
		else
		{
			// Cleared only by a call that finds the budget already at zero, not by the call that
			// spends the last enemy.
			spawnactive = false;
		}
	}

	public virtual void findOpenSpawn()
	{
	}

	public virtual void Countdown()
	{
		// Pre-decrement test: starting at 3, the third tick spawns, and later spawns come every
		// fifth tick.
		if ((seconds -= 1) == 0)
		{
			SpawnEnemy();
			seconds = 5;
		}
		// Once isActive is false, the current tick still runs and then the repeating call is
		// cancelled.
		if (!isActive)
		{
			CancelInvoke("Countdown");
		}
	}
	public virtual void Start()
	{
		isActive = true;
		// First Countdown one second after Start, then once per second.
		InvokeRepeating("Countdown", 1, 1);
	}

	// Update is called once per frame
	public virtual void Update()
	{
	
	}

	public virtual void Main()
	{
		wayPoints2 = new List<GameObject>();
		enemiesInPlay = new List<GameObject>();
		openPoints2 = new List<GameObject>();
	}
}
/// <summary>
/// Red terrorist.
/// </summary>
[Serializable]
public class RedTerrorist : MonoBehaviour
{
	public Transform myposition;


	public string mystate;


	public Transform mytarget;


	public GameObject myWaypoint;


	public int mySpeed;


	private GameObject Me;


	private bool move;


	public bool Alive;


	public bool CanSpawn;


	/// <summary>
	/// Cover type from moveToWaypoint; only 1 triggers the crouch behaviour in gotoCover and
	/// stopAndPop.
	/// </summary>
	private int cover;

	private bool shooting;

	public RedTerrorist()
	{
		// Variable Initializers
		this.mystate = "alive";
		this.mySpeed = 8;
	}

	/// <summary>
	/// Both branches start movement. Run mode faces the target, while strafe mode turns toward the
	/// camera and replaces the facing set just above.
	/// </summary>
	public virtual void moveToWaypoint(Transform openPoint, int runorstrafe, int covertype)
	{
		cover = covertype;
		mytarget = openPoint;
		Vector3 dir = openPoint.transform.position - transform.position;
		transform.rotation = Quaternion.LookRotation(openPoint.transform.position - myposition.transform.position);
		if (runorstrafe == 1)
		{
			GetComponent<Animation>().Play("run");
			move = true;
		}
		else
		{
			lookAtPlayer();
			GetComponent<Animation>().Play("strafe");
			move = true;
		}
	}

	public virtual void lookAtPlayer()
	{
		GameObject lookAtMe = GameObject.FindWithTag("MainCamera");
		transform.rotation = Quaternion.LookRotation(new Vector3(lookAtMe.transform.position.x, 0, lookAtMe.transform.position.z) - transform.position);
	}

	/// <summary>
	/// Only acts while alive. It picks death animation 1 to 3, since the integer Random.Range
	/// excludes its maximum, and keeps CanSpawn false until that clip's length has passed, so a
	/// spawner cannot reuse the body mid-animation.
	/// </summary>
	public virtual IEnumerator torsoShot()
	{
		if (Alive)
		{
			CanSpawn = false;
			Alive = false;
			shooting = false;
			move = false;
			int rnddeath = Random.Range(1, 4);
			string ani = "standing_death_0" + rnddeath;
			GetComponent<Animation>().Play("standing_death_0" + rnddeath);
			yield return new WaitForSeconds(GetComponent<Animation>()["standing_death_0" + rnddeath].length);
			CanSpawn = true;
		}
	}

	/// <summary>
	/// Same sequence as torsoShot.
	/// </summary>
	public virtual IEnumerator headShot()
	{
		if (Alive)
		{
			shooting = false;
			CanSpawn = false;
		    move = false;
			Alive = false;
			int rnddeath = Random.Range(1, 4);
			string ani = "standing_death_0" + rnddeath;
			GetComponent<Animation>().Play("standing_death_0" + rnddeath);
			yield return new WaitForSeconds(GetComponent<Animation>()["standing_death_0" + rnddeath].length);
			CanSpawn = true;
		}
	}

	public virtual void duck()
	{
	}
	//(SHOOTER AI BEHAVIOR
	public virtual IEnumerator stopAndPop()
	{
		if (Alive)
		{
			shooting = false;
			int waitforit = Random.Range(1, 4);
			if (cover == 1)
			{
				//crouching
				yield return new WaitForSeconds(waitforit);
				GetComponent<Animation>().Play("crouched_to_standing_cnt");
				yield return new WaitForSeconds(GetComponent<Animation>()["crouched_to_standing_cnt"].length);
				if (Alive)
				{
					//shooting
					GetComponent<Animation>().Play("standing_shoot_cnt");
					yield return new WaitForSeconds(GetComponent<Animation>()["standing_shoot_cnt"].length);
				}
				if (Alive)
				{
					//crouching again.
					GetComponent<Animation>().Play("standing_to_crouched_cnt");
					yield return new WaitForSeconds(GetComponent<Animation>()["standing_to_crouched_cnt"].length);
				}
			}
		}
		// Set again at the end, so Update restarts the cycle on the next frame while the enemy is
		// still and alive.
		shooting = true;
	}

	/// <summary>
	/// For cover type 1, setting shooting here is what starts the stopAndPop loop from Update.
	/// </summary>
	public virtual IEnumerator gotoCover()
	{
		if (Alive)
		{
			Debug.Log("Going to Cover");
			if (cover == 1)
			{
				//crouching
				GetComponent<Animation>().Play("standing_to_crouched_cnt");
				yield return new WaitForSeconds(GetComponent<Animation>()["standing_to_crouch_rt"].length);
				lookAtPlayer();
				Debug.Log("Look at player while in cover..");
				shooting = true;
			}
		}
	}

	/// <summary>
	/// Revives the enemy without touching move or CanSpawn.
	/// </summary>
	public virtual void resetEnemy()
	{
		GetComponent<Animation>().Play("idle");
		Alive = true;
	}

	public virtual bool isAlive()
	{
		return Alive;
	}

	public virtual bool canSpawn()
	{
		return CanSpawn;
	}

	public virtual void Start()
	{
		Alive = false;
		CanSpawn = true;
		shooting = false;
	}

	public virtual void Update()
	{
		if (Alive)
		{
			if (move)
			{
				float dist = Vector3.Distance(transform.position, mytarget.transform.position);
				if (dist > 0)
				{
					// Lerp fraction deltaTime*2/dist moves about 2 units per second whatever the
					// distance: with dist 4 and deltaTime 0.02, the fraction is 0.01, which is
					// 0.04 units. On the last step the fraction exceeds 1, is clamped and lands
					// exactly on the target, making dist 0.
					transform.position = Vector3.Lerp(transform.position, mytarget.transform.position, Time.deltaTime * 2 / dist);
				}
				else
				{
					move = false;
					StartCoroutine(gotoCover());
				}
			}
			if (!move && shooting)
			{
				StartCoroutine(stopAndPop());
			}
		}
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Rocket soldier.
/// </summary>
[Serializable]
public class RocketSoldier : MonoBehaviour
{
	public float viewDistance;


	public Vector3 mySpawn;


	public GameObject playerBox;


	public GameObject muzzleFlash;


	public bool cover;


	public bool canSpawn;


	private bool shooting;


	public string myPosition;


	public AudioClip hitSfx1;


	public AudioClip hitSfx2;


	public AudioClip hitSfx3;


	public bool Alive;


	public float deathOffset;


	public AudioClip mgSfx;


	public bool giveammo;


	public GameObject RocketToGive;


	public GameObject bulletManager;


	public Transform gunMuzzle;


	public float shootDelay;


	public float shotSpacing;


	public int numberOfShots;


	public GameObject MyTarget;

	/// <summary>
	/// Current state; Update reads it only when working is false.
	/// </summary>
	private SAIState saiState;

	private float vdistance;

	/// <summary>
	/// True while a state action is in progress; each action clears it when it finishes.
	/// </summary>
	public bool working;

	public RocketSoldier()
	{
		this.viewDistance = 100f;
		this.cover = true;
		this.canSpawn = true;
		this.myPosition = "stand";
		// Start resets this to false, so a soldier is inactive until reSpawn.
		this.Alive = true;
		//Bullets//
		this.shootDelay = 0.1f;
		this.shotSpacing = 0.1f;
		this.numberOfShots = 4;
	}

	public virtual void Start()
	{
		Alive = false;
		canSpawn = true;
		shooting = false;
		saiState = SAIState.DoNothing;
		playerBox = GameObject.FindWithTag("MainCamera");
		MyTarget = playerBox;
		// Spawn position captured at Start, which isDead moves the soldier back to.
		mySpawn = gameObject.transform.position;
	}

	public virtual void SetTarget(GameObject target)
	{
		MyTarget = target;
	}

	public virtual void reStart()
	{
		Alive = false;
		canSpawn = true;
		shooting = false;
		saiState = SAIState.DoNothing;
		working = false;
	}

	/// <summary>
	/// Entering FindCover makes the next Update face the player and then begin the shooting cycle.
	/// </summary>
	public virtual void reSpawn(Transform spawnPoint)
	{
		Alive = true;
		myPosition = "crouch";
		GetComponent<Animation>().Play("rs_ic_cnt_crch");
		shooting = false;
		canSpawn = false;
		transform.position = spawnPoint.transform.position;
		saiState = SAIState.FindCover;
		working = false;
	}

	/// <summary>
	/// Plays the gun sound once, waits iniDelay, then waits fireDelay before each shot. With the
	/// defaults, the fourth shot comes 0.5 seconds after the start.
	/// </summary>
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
	{
		if (Alive)
		{
			GetComponent<AudioSource>().PlayOneShot(mgSfx);
			yield return new WaitForSeconds(iniDelay);
			for (int x = 0; x < numberofShots; ++x)
			{
				yield return new WaitForSeconds(fireDelay);
				((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle,MyTarget);
				((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
			}
		}
	}

	public virtual void death(int type)
	{
		if (Alive)
		{
			// Halts any running stopAndPop or shootBullet, so no further shots or state changes
			// come from them after death.
			StopAllCoroutines();
			Alive = false;
			if (giveammo)
			{
				((AmmoClip)RocketToGive.GetComponent(typeof(AmmoClip))).Respawn(gameObject.transform);
			}
			// Values 0, 1 and 2; 0 falls through to hitSfx3, so each sound has a one-in-three
			// chance.
			int rndsfx = Random.Range(0, 3);
			if (rndsfx == 1)
			{
				GetComponent<AudioSource>().PlayOneShot(hitSfx1);
			}
			else if (rndsfx == 2)
			{
				GetComponent<AudioSource>().PlayOneShot(hitSfx2);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(hitSfx3);
			}
			saiState = SAIState.IsDying;
			// Cleared so the next Update starts the isDying coroutine.
			working = false;
		}
	}
	//isDying
	public virtual IEnumerator isDying()
	{
		// Picks death animation 1 or 2.
		int rnddeath = Random.Range(1, 3);
		GetComponent<Animation>().Play("rs_stnd_death_0" + rnddeath);
		yield return new WaitForSeconds(GetComponent<Animation>()["rs_stnd_death_0" + rnddeath].length);
		saiState = SAIState.IsDead;
		working = false;
	}

	/// <summary>
	/// Leaves working true, so Update stays idle after this until reStart or reSpawn clears it.
	/// ActiveEnemies is lowered only when canSpawn is false, which is once per reSpawn.
	/// </summary>
	public virtual void isDead()
	{
		GGF.TotalKills++;
		Debug.Log("Static Enemy " + gameObject.name.ToString() + " is DEAD!!!!!");
		gameObject.transform.position = mySpawn;
		if (!canSpawn)
		{
			ActiveEnemies.count -= 1;
			Alive = false;
			canSpawn = true;
		}
	}

	public virtual void lookAtPlayer()
	{
		Vector3 lookAtMeAndIKnowItsHisFault = playerBox.transform.position - transform.position;
		// Zeroing the height keeps the turn to yaw only.
		lookAtMeAndIKnowItsHisFault.y = 0;
		transform.rotation = Quaternion.LookRotation(lookAtMeAndIKnowItsHisFault);
		saiState = SAIState.Shooting;
		working = false;
	}

	public virtual IEnumerator stopAndPop()
	{
		//crouch
		if (Alive)
		{
			shooting = true;
			// Float Random.Range gives a pause between 1.6 and 3 seconds before standing.
			yield return new WaitForSeconds(Random.Range(1.6f, 3));
			myPosition = "crouch";
			deathOffset = 0;
		}
		if (Alive)
		{
			GetComponent<Animation>().Play("rs_oc_cnt_crch");
			while (GetComponent<Animation>().IsPlaying("rs_oc_cnt_crch"))
			{
				yield return null;
			}
		}
		if (Alive)
		{
			//shoot
			myPosition = "stand";
			GetComponent<Animation>().Play("rs_shooting_cnt");
			// Bullets fire in parallel with the shooting animation, and the loop below waits only
			// on the animation.
			StartCoroutine(shootBullet(shootDelay, shotSpacing, numberOfShots));
			while (GetComponent<Animation>().IsPlaying("rs_shooting_cnt"))
			{
				yield return null;
			}
		}
		if (Alive)
		{
			//crouch
			GetComponent<Animation>().Play("rs_tc_cnt_crch");
			while (GetComponent<Animation>().IsPlaying("rs_tc_cnt_crch"))
			{
					yield return null;
			}
		}
		myPosition = "crouch";
		shooting = false;
		// Returning to FindCover makes the soldier face the player and then shoot again, repeating
		// until death.
		saiState = SAIState.FindCover;
		working = false;
	}

	public virtual bool isAlive()
	{
		return Alive;
	}

	public virtual bool canISpawn()
	{
		return canSpawn;
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (!working)
		{
			working = true;
			// Dispatches one action for the state read here, and working blocks any other until
			// that action clears it.
			SAIState state = saiState;
			if (state == SAIState.FindCover)
			{
				StartCoroutine("lookAtPlayer");
			}
			else if (state == SAIState.Shooting)
			{
				StartCoroutine("stopAndPop");
			}
			else if (state == SAIState.IsDying)
			{
				StartCoroutine("isDying");
			}
			else if (state == SAIState.IsDead)
			{
				isDead();
				Debug.Log("State IsDead fired off");
            }
			else if (state == SAIState.DoNothing)
			{
			}
		}
	}

	public virtual void Main()
	{
	}
}
