/*
 * Drives one enemy soldier through a state machine polled each frame: while the working flag is
 * false, Update sets it and starts the handler for basiState, and each handler clears it once it
 * has chosen the next state. reSpawn walks the soldier along name-sorted spawn points. It then
 * picks random cover points from a waypoint group, runs or strafes to them, ducks in, pops out to
 * fire bursts at MyTarget and moves on. death sends hits to ishurt, which returns the soldier to
 * cover or hands over to die, isDying and isDead. myPosition and waypointName, set while moving
 * and in cover, choose the clips that later routines play.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdvancedSoldierBGAI : MonoBehaviour {

	public GameObject shadow;
	public AudioClip mgSfx;

	public AudioClip hitSfx1;
	public AudioClip hitSfx2;
	public AudioClip hitSfx3;
	public AudioClip fallSfx;

	public GameObject Gib;
	public int mySpeed = 5;
	private int CoverType;
	private int RunorStrafe;
	private Transform TargetWaypoint;
	private Transform oldWayPoint;
	private Transform wayPointGroup;
	/// <summary>
	/// Children of wayPointGroup sorted by name, rebuilt before each cover pick so a random index
	/// maps to a stable point.
	/// </summary>
	private GameObject[] dynamicPoints;
	public bool Alive = false;
	public bool canSpawn = false;
	private Transform SpawnPoint;

	public GameObject bulletManager;
	public Transform gunMuzzle;
	public GameObject muzzleFlash;
	private BASIState basiState;
	/// <summary>
	/// Index of the last chosen cover; newCover compares its new pick against this to decide
	/// whether to move at all.
	/// </summary>
	private int oldCover = 0;
	private string waypointName;
	/// <summary>
	/// Either "stand" or "crouch"; newCover, ishurt and isDying read it to pick their clips.
	/// </summary>
	private string myPosition;
	public string ani;
	/// <summary>
	/// Recorded in Start; explode and isDead move the soldier back here.
	/// </summary>
	private Vector3 spawnPos;
	public float deathOffset;

	public GameObject[] spawnPoints;
	public Transform spawnPointGroup;
	public int currentPoint;

	private Vector3 forwardpos;

	/// <summary>
	/// Read by isDying: 1 selects the headshot death, 2 the regular death clips; starts at 2.
	/// </summary>
	private int deathType = 2;

	public bool isHurt = false;
	public int myHP = 50;

	/// <summary>
	/// Working hit points, reset to myHP on each reSpawn; ishurt removes 25 per hit, so the default
	/// 50 dies on the second hit.
	/// </summary>
	private int HP = 50;
	public GameObject soldiermodel;
	public AudioClip[] hurtSfx;
	public GameObject headshotBlood;
	/// <summary>
	/// Keeps the last chosen clip, so a hit in a position and cover combination that ishurt does
	/// not map replays the previous one.
	/// </summary>
	private string hurtAni = "crouch_cnt_tc";

	public AudioClip[] deathSfx;
	public AudioClip splatSfx;

	public GameObject MyTarget;

	/// <summary>
	/// True while a handler owns the current state; Update starts nothing new until a handler sets
	/// it back to false.
	/// </summary>
	public bool working= false;

	/// <summary>
	/// Resets health and flags, builds the spawn path from spawnPoint's children, places the
	/// soldier on the first point and enters MoveSpawn.
	/// </summary>
	public virtual void reSpawn(GameObject dynWaypoint, Transform spawnPoint, int runorStrafe, int coverType)
	{
		Alive = true;
		canSpawn = false;
		myPosition = "stand";
		isHurt = false;
		HP = myHP;
		CoverType = coverType;
		RunorStrafe = runorStrafe;
		wayPointGroup = dynWaypoint.transform;

		// Children are sorted with string.Compare, so the walk order follows their names;
		// spawnPoint needs at least one child because element 0 is read below.
		spawnPoints = new GameObject[spawnPoint.GetChildCount()];
		spawnPoints = new GameObject[spawnPoint.GetChildCount()];
		var i = 0;
		foreach (Transform go in spawnPoint) 
		{
			if (i < spawnPoint.GetChildCount())
			{
				spawnPoints[i] = go.gameObject;
				i++;
			}

		}

		System.Array.Sort(spawnPoints, delegate(GameObject g1, GameObject g2)
		                  {
			return string.Compare(g1.name,  g2.name);
		});

		currentPoint =0;

		SpawnPoint = spawnPoint;

		GetComponent<Animation>().Play("run");
		// Putting the soldier on point 0 while also targeting it gives the first movespawn a zero
		// distance, so it advances to point 1 at once.
		this.transform.position = spawnPoints[0].transform.position;
		TargetWaypoint = spawnPoints[0].transform;
		//shadow active
		if (shadow) shadow.GetComponent<Renderer>().enabled=true;
		this.transform.rotation = Quaternion.LookRotation(TargetWaypoint.transform.position - this.transform.position);
		basiState = BASIState.MoveSpawn;
		working = false;
	}

	/// <summary>
	/// Advances the spawn walk. With 3 points, arriving at point 2 raises currentPoint to 3 and
	/// leaves the target unchanged. The next zero-distance frame lands in the else branch, which
	/// switches to FindCover.
	/// </summary>
	public virtual void spawnPath()
	{
		if (currentPoint < spawnPoints.Length)
		{
			currentPoint = currentPoint + 1;


			if (currentPoint == spawnPoints.Length) //start finding cover
			{
				currentPoint = spawnPoints.Length;
			}
			else
			{
				TargetWaypoint = spawnPoints[currentPoint].transform;
			}
		}
		else
		{
			basiState = BASIState.FindCover;
			working = false;
		}
	}
	
	/// <summary>
	/// Moves about mySpeed units per second: t = deltaTime*mySpeed/distance, so 0.02 s at speed 5
	/// over a distance of 10 gives t = 0.01, a step of 0.1. When distance &lt;= speed*deltaTime, t
	/// reaches 1 and Lerp lands exactly on the target, making the next distance 0.
	/// </summary>
	public virtual void  movespawn() 
	{
		float journeyLength = Vector3.Distance(this.transform.position,  TargetWaypoint.transform.position);
		if (journeyLength > 0)
		{
			this.transform.position = Vector3.Lerp(this.transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed/journeyLength);
			Vector3 difference = TargetWaypoint.transform.position - this.transform.position;
			this.transform.rotation = Quaternion.LookRotation(TargetWaypoint.transform.position - this.transform.position);
		}

		else
		{
			spawnPath();
		}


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

	/// <summary>
	/// Chooses the first cover after the spawn walk, faces it and enters MoveTo with the run clip.
	/// </summary>
	public virtual void firstCover()
	{
		// The int Random.Range excludes its maximum, so the index lies in 0..count-1; the group
		// needs at least one child.
		int firstCoverPoint = Random.Range(0, wayPointGroup.GetChildCount());
		oldCover = firstCoverPoint;
		dynamicPoints = new GameObject[wayPointGroup.GetChildCount()];
		var i = 0;
		foreach (Transform go in wayPointGroup) 
		{
			if (i < wayPointGroup.GetChildCount())
			{
				dynamicPoints[i] = go.gameObject;
				i++;
			}
			
		}
		System.Array.Sort(dynamicPoints, delegate(GameObject g1, GameObject g2)
		{
			return string.Compare(g1.name,  g2.name);
		});

		waypointName = dynamicPoints[firstCoverPoint].gameObject.name;
		TargetWaypoint = dynamicPoints[firstCoverPoint].transform;
		Vector3 difference = TargetWaypoint.transform.position - this.transform.position;
		this.transform.rotation = Quaternion.LookRotation(TargetWaypoint.transform.position - this.transform.position);

		this.GetComponent<Animation>().Play("run");

		basiState = BASIState.MoveTo;
		working = false;
	}

	/// <summary>
	/// Picks a random cover and a random 0/1 run-or-strafe mode for the next move.
	/// </summary>
	public virtual IEnumerator newCover() {

		int nextCoverPoint = Random.Range(0, wayPointGroup.GetChildCount());
		RunorStrafe = Random.Range(0, 2);

		dynamicPoints = new GameObject[wayPointGroup.GetChildCount()];
		var i = 0;
		foreach (Transform go in wayPointGroup) 
		{
			if (i < wayPointGroup.GetChildCount())
			{
				dynamicPoints[i] = go.gameObject;
				i++;
			}
			
		}
		System.Array.Sort(dynamicPoints, delegate(GameObject g1, GameObject g2)
		{
			return string.Compare(g1.name,  g2.name);
		});
		
		
		// Picking the current cover again skips the move, and InCover replays goToCover followed
		// by another pop-out.
		if (oldCover != nextCoverPoint)
		{
			waypointName = dynamicPoints[nextCoverPoint].gameObject.name;
			TargetWaypoint = dynamicPoints[nextCoverPoint].transform;

		    // A crouched soldier plays the stand-up clip and waits its full length before moving;
		    // the clip is skipped if it is no longer Alive.
		    if (myPosition == "crouch")
			{
			  if(Alive)
			  {
				 GetComponent<Animation>().Play("crouch_cnt_oc");
			 	 yield return new WaitForSeconds(GetComponent<Animation>()["crouch_cnt_oc"].length);  
			 	}
			  myPosition = "stand";
			}
			oldCover = nextCoverPoint; 
			
			Vector3 difference = TargetWaypoint.transform.position - this.transform.position;
			this.transform.rotation = Quaternion.LookRotation(TargetWaypoint.transform.position - this.transform.position);
			
			// lookAtPlayer overrides the heading toward the waypoint. moveTo never rotates, so a
			// strafer keeps facing the target while sliding, and a runner faces the waypoint.
			if (RunorStrafe == 1)
			{
				lookAtPlayer();
				this.GetComponent<Animation>().Play("strafe");
				basiState = BASIState.MoveTo;
				working = false;
			}
			else
			{
				this.GetComponent<Animation>().Play("run");
				basiState = BASIState.MoveTo;
				working = false;
			}
		}
		else
		{
			basiState = BASIState.InCover;
			working = false;
		}
		
	}

	/// <summary>
	/// Returns Physics.Linecast's result along the segment from half a unit above the soldier's
	/// pivot to MyTarget's position. It also stores that position in forwardpos for the debug line
	/// in Update.
	/// </summary>
	public virtual bool shootRay()
	{
				forwardpos = MyTarget.transform.position;
				Debug.DrawLine (new Vector3(this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z), forwardpos, Color.red);
				if (!Physics.Linecast(new Vector3(this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z), forwardpos))
				{Debug.Log("I'm hitting something in front of me");
					return false;
				}else{ return true;}
	}

	/// <summary>
	/// Uses the same per-second interpolation as movespawn; on arrival it sets InCover so goToCover
	/// runs next.
	/// </summary>
	public virtual void moveTo()
	{
		
		float journeyLength = Vector3.Distance(this.transform.position,  TargetWaypoint.transform.position);
		if (journeyLength > 0)
		{
			this.transform.position = Vector3.Lerp(this.transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed/journeyLength);
		}
		
		else
		{
			//start finding cover
			basiState = BASIState.InCover;
			
		}

		working = false;
	}

	/// <summary>
	/// One pop-out cycle: wait, play the side's "_oc" clip, fire a burst if shootRay is true, play
	/// the "_tc" clip, then ask for NewCover. A waypointName matching none of the branches plays
	/// nothing.
	/// </summary>
	public virtual IEnumerator stopAndPop()
	{
		// The int overload gives 1, 2 or 3 whole seconds.
		int waitforit = Random.Range(1, 4);
		if (Alive) yield return new WaitForSeconds(waitforit);

		
		if (waypointName == "WayPointLtC")
		{
			myPosition = "crouch";
			deathOffset = -0.4f ;
					this.GetComponent<Animation>().Play("crouch_lt_oc");
					while (this.GetComponent<Animation>().IsPlaying("crouch_lt_oc")) yield return null;
					
					// The burst runs alongside the shooting clip rather than blocking it; left
					// bursts of 3 with a 0.2 s spacing fire at 0.2, 0.4 and 0.6 s.
					if (shootRay()){
						myPosition = "crouch";
					this.GetComponent<Animation>().Play("crouch_lt_shooting");
					StartCoroutine(shootBullet(0f, 0.2f, 3));
					while (this.GetComponent<Animation>().IsPlaying("crouch_lt_shooting")) yield return null;
					}
					
					this.GetComponent<Animation>().Play("crouch_lt_tc");
					while (this.GetComponent<Animation>().IsPlaying("crouch_lt_tc")) yield return null;
					
					myPosition = "crouch";
		}

		if (waypointName == "WayPointLt")
		{
			myPosition = "stand";
			deathOffset = -0.4f ;
					this.GetComponent<Animation>().Play("stand_lt_oc");
					while (this.GetComponent<Animation>().IsPlaying("stand_lt_oc")) yield return null;
					myPosition = "stand";
					if (shootRay()){
					this.GetComponent<Animation>().Play("stand_lt_shooting");
					StartCoroutine(shootBullet(0f, 0.2f, 3));
					while (this.GetComponent<Animation>().IsPlaying("stand_lt_shooting")) yield return null;
					}
					
					this.GetComponent<Animation>().Play("stand_lt_tc");
					while (this.GetComponent<Animation>().IsPlaying("stand_lt_tc")) yield return null;
					
					myPosition = "stand";
		}

		if (waypointName == "WayPointRt")
		{
			myPosition = "stand";
			deathOffset = 0.7f ;
					this.GetComponent<Animation>().Play("stand_rt_oc");
					while (this.GetComponent<Animation>().IsPlaying("stand_rt_oc")) yield return null;
					myPosition = "stand";
					if (shootRay()){
					this.GetComponent<Animation>().Play("stand_rt_shooting");
					StartCoroutine(shootBullet(0.1f, 0.2f, 4));
					while (this.GetComponent<Animation>().IsPlaying("stand_rt_shooting")) yield return null;
					}
					
					this.GetComponent<Animation>().Play("stand_rt_tc");
					while (this.GetComponent<Animation>().IsPlaying("stand_rt_tc")) yield return null;
					
					myPosition = "stand";
		}

		if (waypointName == "WayPointRtC")
		{
			myPosition = "crouch";
			deathOffset = 0.7f ;
					this.GetComponent<Animation>().Play("crouch_rt_oc");
					while (this.GetComponent<Animation>().IsPlaying("crouch_rt_oc")) yield return null;
					myPosition = "crouch";
					if (shootRay()){
					this.GetComponent<Animation>().Play("crouch_rt_shooting");
					StartCoroutine(shootBullet(0.1f, 0.2f, 4));
					while (this.GetComponent<Animation>().IsPlaying("crouch_rt_shooting")) yield return null;
				}
					
					this.GetComponent<Animation>().Play("crouch_rt_tc");
					while (this.GetComponent<Animation>().IsPlaying("crouch_rt_tc")) yield return null;
					
					myPosition = "crouch";
		}

		// At the centre point myPosition reads "stand" while popped out, so a hit or death in that
		// window uses standing clips.
		if (waypointName == "WayPointCnt")
		{
			myPosition = "crouch";
			deathOffset = 0f ;
					this.GetComponent<Animation>().Play("crouch_cnt_oc");
					while (this.GetComponent<Animation>().IsPlaying("crouch_cnt_oc")) yield return null;
					myPosition = "stand";
					if (shootRay()){
					this.GetComponent<Animation>().Play("crouch_cnt_shooting");
					StartCoroutine(shootBullet(0.1f, 0.2f, 4));
					while (this.GetComponent<Animation>().IsPlaying("crouch_cnt_shooting")) yield return null;
					}
					
					this.GetComponent<Animation>().Play("crouch_cnt_tc");
					while (this.GetComponent<Animation>().IsPlaying("crouch_cnt_tc")) yield return null;
					
					myPosition = "crouch";
		}
		
		// Checked here because a death while popped out already set the state that must not be
		// overwritten.
		if (Alive) basiState = BASIState.NewCover;
		working = false;
	}
	
	/// <summary>
	/// Each shot waits fireDelay before firing, so the first lands at iniDelay+fireDelay; (0.1,
	/// 0.2, 4) fires at 0.3, 0.5, 0.7 and 0.9 s.
	/// </summary>
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
	{
		Debug.Log("shooting");
		yield return new WaitForSeconds(iniDelay);
		for (int x = 0; x < numberofShots; x++)
		{
			Debug.Log("Shooting Bullet " + x);
			yield return new WaitForSeconds(fireDelay);
			bulletManager.GetComponent<EnemyBullets>().shoot(this.gunMuzzle, MyTarget);
			muzzleFlash.GetComponent<muzzleflash>().fireOnce();
			this.GetComponent<AudioSource>().PlayOneShot(mgSfx);
		}
	}
	
	/// <summary>
	/// Depth-first search for a descendant named "bullet"; when none exists it returns the
	/// transform passed in, so callers must check the name.
	/// </summary>
	public virtual Transform findBone(Transform parent)
	{
		foreach (Transform child in parent )
		{
			
			if (child.name == "bullet"){return child;}
			Transform go = findBone(child);
			if (go.name == "bullet") {	return go;}
		}
		return  parent;
	}

	/// <summary>
	/// The y difference is zeroed so the soldier turns only around the vertical axis.
	/// </summary>
	public virtual void lookAtPlayer()
	{
		Vector3 difference = MyTarget.transform.position - this.transform.position;
		difference.y = 0;
	
		this.transform.rotation = Quaternion.LookRotation(difference);
	}

	/// <summary>
	/// Plays the clip for entering the reached cover, updates myPosition, turns to the target and
	/// enters Shooting.
	/// </summary>
	public virtual IEnumerator goToCover()
	{
		Debug.Log("Going to Cover");
		
		if (myPosition == "stand") 
		{
			// Crouch-type covers first play the crouch-in clip, but only when arriving while
			// standing.
			if (waypointName == "WayPointCnt" || waypointName == "WayPointLtC" || waypointName == "WayPointRtC") 
			{
				
				this.GetComponent<Animation>().Play("crouch_cnt_tc");
				yield return new WaitForSeconds(GetComponent<Animation>()["crouch_cnt_tc"].length);
				myPosition = "crouch";
			}
		}
			
		if (waypointName == "WayPointRt") 
		{
			this.GetComponent<Animation>().Play("stand_rt_ic");
			yield return new WaitForSeconds(GetComponent<Animation>()["stand_rt_ic"].length);
			myPosition = "stand";
			
		}
		
		if (waypointName == "WayPointLt") 
		{
			this.GetComponent<Animation>().Play("stand_lt_ic");
			yield return new WaitForSeconds(GetComponent<Animation>()["stand_lt_ic"].length);
			myPosition = "stand";
		}
		
		//look at player
		lookAtPlayer();
		basiState = BASIState.Shooting;
		working= false;

	}

	/// <summary>
	/// Hits are ignored while a hurt reaction is in progress, so rapid hits count once until ishurt
	/// finishes. Values of type other than 1 or 2 later make isDying play no clip.
	/// </summary>
	public virtual void death(int type)
	{
		if (isHurt == false)
		{
			deathType = type;
			isHurt = true;
			basiState = BASIState.IsHurt;
			working = false;
		}
	}

	/// <summary>
	/// Applies 25 damage and either dies or plays a flinch clip chosen from myPosition and
	/// waypointName, then returns to InCover.
	/// </summary>
	public virtual IEnumerator ishurt()
	{
		
		Debug.Log("Soldier HIT!");
		HP = HP  - 25;
		if (HP <= 0)
		{
			die();
			yield break;
		}
		int rnd = Random.Range(0,hurtSfx.Length);
		
		GetComponent<AudioSource>().PlayOneShot(hurtSfx[rnd]);
		
		// Copies soldiermodel's x and z onto this object while keeping its own height.
		transform.position = new Vector3(soldiermodel.transform.position.x, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, soldiermodel.transform.position.z);
		
		if (myPosition == "stand")
		{
			if (waypointName == "WayPointCnt") hurtAni = "crouch_cnt_tc";
			if (waypointName == "WayPointRt") hurtAni = "stand_rt_tc";
			if (waypointName == "WayPointLt") hurtAni = "stand_lt_tc";
		}
		
		if (myPosition == "crouch")
		{
			if (waypointName == "WayPointCntC" || waypointName == "WayPointCnt") hurtAni = "crouch_cnt_tc";
			if (waypointName == "WayPointRtC") hurtAni = "crouch_rt_tc";
			if (waypointName == "WayPointLtC") hurtAni = "crouch_lt_tc";
		}

		this.GetComponent<Animation>().Play(hurtAni);
		while (this.GetComponent<Animation>().IsPlaying(hurtAni)) yield return null;
		
		isHurt = false;
		basiState = BASIState.InCover;
		working = false;
	}

	/// <summary>
	/// Stops every coroutine, including the ishurt that calls it, then plays a random death sound
	/// and enters IsDying.
	/// </summary>
	public virtual void die()
	{

		if (shadow) shadow.GetComponent<Renderer>().enabled=false;
		StopAllCoroutines();
		Alive = false;

		// Alive was set just above, so this branch always runs.
		if (Alive == false)
		{
			Debug.Log("Advanced Soldier is dead, boo hoo.");
			
			int rndsfx = Random.Range(0, deathSfx.Length);
			
			GetComponent<AudioSource>().PlayOneShot(deathSfx[rndsfx]);
			basiState = BASIState.IsDying;
			working = false;
		}
	}

	/// <summary>
	/// Moves the Gib object to the soldier and splats it only if still Alive. The soldier is then
	/// parked at spawnPos, and isDying still runs with whatever deathType is stored.
	/// </summary>
	public virtual void explode()
	{
		Debug.Log("gib's ahoy!");
		StopAllCoroutines();

		if (Alive)
		{
			Gib.transform.position = transform.position;
			Gib.gameObject.GetComponent<Gibs>().splat();
		}
		
		gameObject.transform.position = spawnPos;
		Alive = false;
		basiState = BASIState.IsDying;
		working = false;
	}

	/// <summary>
	/// Plays a death clip chosen by deathType, myPosition and waypointName, waits its length, then
	/// enters IsDead.
	/// </summary>
	public virtual IEnumerator isDying()
	{
		// Gives 1..3, used as the clip suffix; for example, 2 while standing plays
		// "stand_cnt_death_02".
		int rnddeath = Random.Range(1, 4);
		

		transform.position = new Vector3(soldiermodel.transform.position.x, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, soldiermodel.transform.position.z);
		
		

		if(deathType == 2)
		{
			if(myPosition == "stand")
			{
				GetComponent<Animation>().Play("stand_cnt_death_0" + rnddeath);
				yield return new WaitForSeconds(GetComponent<Animation>()["stand_cnt_death_0" + rnddeath].length);
			}
			
			// A crouching soldier at a point not listed below plays no clip and goes straight to
			// IsDead.
			if(myPosition == "crouch")
			{
				if(waypointName == "WayPointRtC")
				{
					GetComponent<Animation>().Play("crouch_rt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["crouch_rt_death_0" + rnddeath].length);
				}
				if(waypointName == "WayPointLtC")
				{
					GetComponent<Animation>().Play("crouch_lt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["crouch_lt_death_0" + rnddeath].length);
				}
				if(waypointName == "WayPointCnt")
				{
					GetComponent<Animation>().Play("stand_cnt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["stand_cnt_death_0" + rnddeath].length);
				}
				if(waypointName == "WayPointCntC")
				{
					GetComponent<Animation>().Play("crouch_cnt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["crouch_cnt_death_0" + rnddeath].length);
				}

			}
		}

		// Counts a headshot in GGF and fires the blood effect before the headshot clip.
		if(deathType == 1)
		{
			GGF.HeadShots++;
			headshotBlood.GetComponent<muzzleflash>().fireOnce();
			
			GetComponent<AudioSource>().PlayOneShot(splatSfx);
			GetComponent<Animation>().Play("headshot_death");
			yield return new WaitForSeconds(GetComponent<Animation>()["headshot_death"].length);
		}
		
		
		basiState = BASIState.IsDead;
		working = false;
	}



	/// <summary>
	/// TotalKills rises only on the first call after a spawn because of the canSpawn guard. working
	/// is left true, so Update starts nothing until reSpawn or reStart clears it.
	/// </summary>
	public virtual void isDead()
	{
		gameObject.transform.position = spawnPos;
		Debug.Log("Im Dead");
		
		if(canSpawn == false)
		{
			GGF.TotalKills ++;
			canSpawn = true;
		}
	}

	/// <summary>
	/// Finds the target by the MainCamera tag and records the start position as the parking spot.
	/// The soldier then idles in DoNothing until reSpawn.
	/// </summary>
	public virtual void Start()
	{
		MyTarget = GameObject.FindWithTag("MainCamera");
		Alive = false;
		canSpawn = true;
		basiState = BASIState.DoNothing;
		spawnPos = this.transform.position;
	}

	/// <summary>
	/// Returns to idle and marks the soldier spawnable without moving it or restoring HP.
	/// </summary>
	public virtual void reStart()
	{	
		Alive = false;
		canSpawn = true;
		basiState = BASIState.DoNothing;
		working = false;
	}

	/// <summary>
	/// Runs one handler per state change: nothing new starts until the running handler clears
	/// working. DoNothing and IsDead leave working true, so the soldier then stays idle.
	/// </summary>
	public virtual void Update()
	{
			Debug.DrawLine (new Vector3(soldiermodel.transform.position.x, soldiermodel.transform.position.y, soldiermodel.transform.position.z), forwardpos, Color.red); 
		
			if(working == false)
			{
				working = true;
				switch(basiState)
				{
				case BASIState.FindCover: StartCoroutine("firstCover"); break;
				case BASIState.Shooting: StartCoroutine("stopAndPop"); break;
				case BASIState.MoveTo: StartCoroutine ("moveTo"); break;
				case BASIState.InCover: StartCoroutine ("goToCover"); break;
				// Stopping all coroutines first cuts off any move, pop-out or burst in progress
				// before the hurt reaction starts.
				case BASIState.IsHurt: StopAllCoroutines(); StartCoroutine ("ishurt"); break;
				case BASIState.IsDying: StartCoroutine(isDying()); break;
				case BASIState.NewCover: StartCoroutine("newCover"); break;
				case BASIState.MoveSpawn: StartCoroutine("movespawn"); break;
				case BASIState.IsDead: isDead(); Debug.Log("State IsDead fired off"); break;
				case BASIState.DoNothing: break;
				}
				
			}
		
	}
}
