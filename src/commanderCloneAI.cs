/*
 * Drives one enemy clone through a cover-and-shoot cycle as a state machine. Update starts the
 * handler for caiState whenever working is false, and each handler clears working after setting
 * the next state, so one step runs at a time. The normal loop is FindCover, MoveTo, InCover,
 * Shooting, NewCover, then MoveTo again or InCover. death and explode divert into IsDying and then
 * IsDead, where canSpawn is raised so a spawner can call reSpawn with a waypoint group and a spawn
 * point. Pause switches between DoNothing and NewCover.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class commanderCloneAI : MonoBehaviour {
	public GameObject shadow;

	public AudioClip mgSfx;
	public AudioClip hitSfx1;
	public AudioClip hitSfx2;
	public AudioClip hitSfx3;
	public AudioClip fallSfx;
	
	public int mySpeed = 5;
	public Transform Gun;
	
	private int CoverType;
	private int RunorStrafe;
	private Transform TargetWaypoint;
	private Transform oldWayPoint;
	private Transform wayPointGroup;
	private GameObject[] dynamicPoints;
	
	public bool Alive;
	public bool canSpawn = false;
	
	private Transform SpawnPoint;
	public GameObject bulletManager;
	private Transform gunMuzzle;
	public GameObject muzzleFlash;
	
	/// <summary>
	/// Current step of the cycle; Update reads it only when working is false.
	/// </summary>
	private CAIState caiState;
	/// <summary>
	/// Child index of the waypoint last chosen; newCover compares a fresh pick against it.
	/// </summary>
	private int oldCover;
	/// <summary>
	/// Position captured in Start and reStart; explode moves the clone back here.
	/// </summary>
	private Vector3 spawnPos;
	private string waypointName;
	private string myPosition;
	public string ani;
	public float deathOffset;
	
	public GameObject Gib;
	public bool paused = false;
	public GameObject playerBox;
				
	/// <summary>
	/// Set by Update when it starts a handler and cleared by that handler, which keeps Update from
	/// starting a second handler while one is still running.
	/// </summary>
	public bool working = false;
	
	/// <summary>
	/// Must run before firstCover, because wayPointGroup is only assigned here; it leaves the clone
	/// in FindCover so the next Update picks a waypoint.
	/// </summary>
	public virtual void reSpawn(GameObject dynWaypoint, Transform spawnPoint, int runorStrafe, int coverType ){
		Alive = true;
		canSpawn = false;
		myPosition = "crouched";
		CoverType = coverType;
		RunorStrafe = runorStrafe;
		wayPointGroup = dynWaypoint.transform;
		SpawnPoint = spawnPoint;
		GetComponent<Animation>().Play("ic_crouched");
		
		transform.position = SpawnPoint.transform.position;
		caiState = CAIState.FindCover;
		working = false;
		if(shadow)
		   shadow.GetComponent<Renderer>().enabled = true;
	}
	
	public virtual bool isAlive(){
		return Alive;
	}
	
	public virtual bool canISpawn(){
		return canSpawn;
	}
	
	public virtual void firstCover(){
		// Range with int bounds excludes the upper bound, so with 4 children this picks 0 to 3, a
		// valid index into dynamicPoints.
		var randomNumber = UnityEngine.Random.Range (0, wayPointGroup.GetChildCount ());
		oldCover = randomNumber;
		dynamicPoints = new GameObject[ (wayPointGroup.GetChildCount())];

		int wcnt = 0;
		// Copies the group's direct children in hierarchy order so a child index can be used to
		// pick a waypoint.
		foreach (Transform child in wayPointGroup)
		{
			if (wcnt < wayPointGroup.GetChildCount ())
			{
				dynamicPoints[wcnt] = child.gameObject;
				wcnt++;
			}

		}
			
		// The name is kept because stopAndPop and goToCover choose their animations by waypoint
		// name.
		waypointName = dynamicPoints[randomNumber].gameObject.name;
		TargetWaypoint = dynamicPoints[randomNumber].transform;
		Vector3 direction = TargetWaypoint.transform.position - transform.position;
		Quaternion rot = Quaternion.LookRotation(TargetWaypoint.transform.position - transform.position);
		transform.rotation = rot;
		
		GetComponent<Animation>().Play("strafe");
		caiState = CAIState.MoveTo;
		working = false;
	}
	
	/// <summary>
	/// Picks a random waypoint; the same index as oldCover keeps the clone in cover, and any other
	/// index sends it there. RunorStrafe becomes 0 or 1.
	/// </summary>
	public virtual IEnumerator newCover(){
		//move to cover
		var goToWp = UnityEngine.Random.Range (0, wayPointGroup.GetChildCount ());
		RunorStrafe = UnityEngine.Random.Range (0, 2);
		
		dynamicPoints = new GameObject[ (wayPointGroup.GetChildCount())];
		int wcnt = 0;
		foreach (Transform child in wayPointGroup)
		{
			if (wcnt < wayPointGroup.GetChildCount ())
			{
				dynamicPoints[wcnt] = child.gameObject;
				wcnt++;
			}
		}
		
		if (oldCover != goToWp) {
			waypointName = dynamicPoints [goToWp].gameObject.name;
			TargetWaypoint = dynamicPoints [goToWp].transform;
		
		
		
			// oldCover is only updated inside this branch, so the comparison above uses it as last
			// set here or in firstCover.
			if (myPosition == "crouch") {
				if(Alive){
				GetComponent<Animation>().Play("oc_crouched");
				yield return new WaitForSeconds(GetComponent<Animation>()["oc_crouched"].length);
				}
				myPosition = "stand";
				oldCover = goToWp;
			}
		
			Vector3 direction = TargetWaypoint.transform.position - transform.position;
			Quaternion rot = Quaternion.LookRotation (TargetWaypoint.transform.position - transform.position);		
			transform.rotation = rot;
			lookAtPlayer ();			
			GetComponent<Animation>().Play ("strafe");
			caiState = CAIState.MoveTo;
			working = false;
		}else{
			caiState = CAIState.InCover;
			working = false;
		}
	}
	
	
	
	public virtual void explode(){
		Debug.Log ("DIGITAL gib's ahoy!");
		StopAllCoroutines ();
		if (Alive) {
			Gib.transform.position = transform.position;
			Vector3 gibPos = Gib.transform.position;
			gibPos.y = Gib.transform.position.y + 2;
			Gib.transform.position = gibPos;
			(Gib.gameObject.GetComponent(typeof(Gibs)) as Gibs).splat();
		}
		Alive = false;
		transform.position = spawnPos;
		caiState = CAIState.IsDying;
		working = false;
	}
	
	public virtual void moveTo(){
		//move to cover
		myPosition = "stand";
		// With deltaTime 0.02, mySpeed 5 and dist 10, t is 0.01 and the step is 0.1 units, so
		// speed is mySpeed units per second at any distance; once t exceeds 1 Lerp clamps and
		// lands on the waypoint, and the next call sees dist 0 and switches to InCover.
		var dist = Vector3.Distance (transform.position, TargetWaypoint.transform.position);
		if (dist > 0)
			transform.position = Vector3.Lerp (transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed / dist);
		else
			caiState = CAIState.InCover;
		working = false;
	}
	
	public virtual IEnumerator stopAndPop(){
		
		// Waits a whole number of 1 to 3 seconds before popping out.
		var waitforit = UnityEngine.Random.Range (1, 4);
		// Only the wait depends on Alive; the pose sequences below run either way.
		if(Alive)
			yield return new WaitForSeconds (waitforit);
			
			// Each named waypoint has its own pose: crouched shooting at WayPointLtC with
			// deathOffset -0.4, standing shooting at WayPointCnt with deathOffset 0. Any other
			// name skips shooting.
			if(waypointName == "WayPointLtC"){
				myPosition = "crouch";	
				deathOffset = -0.4f;
				GetComponent<Animation>().Play("oc_crouched");
                while (GetComponent<Animation>().IsPlaying("oc_crouched"))
                    yield return null;
		    	myPosition = "crouch";	
			
				GetComponent<Animation>().Play("shooting_crouched");
				// Runs alongside the animation: after no initial delay, three shots 0.1 seconds
				// apart.
				StartCoroutine(shootBullet(0, 0.1f, 3));
				while (GetComponent<Animation>().IsPlaying("shooting_crouched"))
					yield return null;
				GetComponent<Animation>().Play("tc_crouched");
				while (GetComponent<Animation>().IsPlaying("tc_crouched"))
					yield return null;
				myPosition = "crouch";	
			}
			
			if(waypointName == "WayPointCnt"){
				myPosition = "crouch";
				deathOffset = 0;
				GetComponent<Animation>().Play("oc_centered");
				while (GetComponent<Animation>().IsPlaying("oc_centered"))
				    yield return null;
				myPosition = "stand";	
				
				GetComponent<Animation>().Play("shooting_standing");
				StartCoroutine(shootBullet(0.1f, 0.1f, 3));
				while (GetComponent<Animation>().IsPlaying("shooting_standing"))
					yield return null;
				GetComponent<Animation>().Play("tc_centered");
				while (GetComponent<Animation>().IsPlaying("tc_centered"))
					yield return null;
				myPosition = "crouch";	
			}
		
			// A dead clone keeps its IsDying state instead of being sent back to NewCover.
			if(Alive)
			caiState = CAIState.NewCover;
		working = false;
	}
	
	/// <summary>
	/// Shots land at iniDelay plus fireDelay times the shot number, so 0.1 and 0.1 with three shots
	/// gives 0.2, 0.3 and 0.4 seconds.
	/// </summary>
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots){
		yield return new WaitForSeconds (iniDelay);
		for (int x = 0; x < numberofShots; x++) {
			yield return new WaitForSeconds (fireDelay);		
			(bulletManager.GetComponent(typeof(EnemyBullets)) as EnemyBullets).shoot (gunMuzzle, playerBox);
			(muzzleFlash.GetComponent(typeof(muzzleflash)) as muzzleflash).fireOnce(); 
			GetComponent<AudioSource>().PlayOneShot(mgSfx);
		}
	}
	
	/// <summary>
	/// Depth-first search for a descendant named bullet; when none is found each call returns its
	/// own argument, so the top-level call returns parent.
	/// </summary>
	public virtual Transform findBone(Transform parent){
		foreach (Transform child in parent){
				if (child.name == "bullet")
					return child;
				
				Transform found = findBone(child);
				if(found.name == "bullet")
					return found;
		}	
		return parent; 
	}
	
	public virtual void lookAtPlayer(){	
		// Uses the player's x and z with y set to zero as the look target.
		Quaternion rot = Quaternion.LookRotation(new Vector3(playerBox.transform.position.x, 0, playerBox.transform.position.z) - transform.position);
		transform.rotation = rot;
	}
	
	public virtual IEnumerator goToCover(){
		Debug.Log("Going to Cover");
		// The crouch-down animation plays only when standing at one of the three named cover
		// waypoints.
		if(myPosition == "stand")
			if (waypointName == "WayPointCnt" || waypointName == "WayPointLtC" || waypointName == "WayPointRtC"){
				GetComponent<Animation>().Play("tc_centered"); 
				yield return new WaitForSeconds(GetComponent<Animation>()["tc_centered"].length);
				myPosition = "crouch";	
			}
		lookAtPlayer();
		
		caiState = CAIState.Shooting;
		working = false;
	}
	
	/// <summary>
	/// Guarded by Alive so repeated hits don't restart the dying sequence; stopping coroutines ends
	/// any firing or pose sequence in progress.
	/// </summary>
	public virtual void death(int type){
		if (Alive) {
			if (shadow)
				shadow.GetComponent<Renderer>().enabled = false;
			StopAllCoroutines ();
			Alive = false;
			caiState = CAIState.IsDying;
			working = false;
		}
	}
	
	public virtual void isDying(){
		caiState = CAIState.IsDead;
		working = false;
	}
	
	/// <summary>
	/// Final state; Update keeps calling this each frame until reSpawn replaces the state.
	/// </summary>
	public virtual void isDead(){
		if(canSpawn == false)
			canSpawn = true;
		
	}
	
	/// <summary>
	/// Resuming goes to NewCover only for a living clone; a dead one stays in DoNothing.
	/// </summary>
	public virtual void Pause(){
		if (!paused) {
			caiState = CAIState.DoNothing;
			paused = true;
			working = false;
		} else {
			if (Alive)
				caiState = CAIState.NewCover;
			paused = false;
			working = false;
		}
	}
	
	/// <summary>
	/// The player is found by the MainCamera tag; the clone starts dead but spawnable so a spawner
	/// can bring it in.
	/// </summary>
	public virtual void Start(){
		playerBox = GameObject.FindWithTag("MainCamera");
		spawnPos = transform.position;
		Alive = false;
		canSpawn = true;
		caiState = CAIState.DoNothing;
		gunMuzzle = Gun;
		
	}
	
	public virtual void reStart(){
		spawnPos = transform.position;
		Alive = false;
		canSpawn = true;
		caiState = CAIState.DoNothing;
		working = false;
	}
	
	public virtual void Update(){
		
		if(working == false){
			working = true;
			if(caiState == CAIState.FindCover){StartCoroutine("firstCover");}
			else if(caiState == CAIState.Shooting){StartCoroutine("stopAndPop");}
			else if(caiState == CAIState.MoveTo){StartCoroutine("moveTo");}
			else if(caiState == CAIState.InCover){StartCoroutine("goToCover");}
			else if(caiState == CAIState.IsDying){
					StartCoroutine("isDying");
			}
			else if(caiState == CAIState.NewCover){
				StartCoroutine("newCover");
			}
			else if(caiState == CAIState.IsDead){ 
				isDead();
				Debug.Log ("State IsDead fired off");
			}
			else if(caiState == CAIState.DoNothing){}
		}
	}
	public virtual void Main(){}
}
