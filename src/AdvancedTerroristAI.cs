/*
 * Drives one enemy through a cover-and-shoot loop as a state machine polled each frame: Update
 * dispatches on aiState whenever working is false, and each handler clears working when done and
 * usually sets the next state. A live cycle runs FindCover → MoveTo → InCover → Shooting →
 * NewCover, then back to MoveTo or, when the same cover is rolled, to InCover. Waypoints are the
 * children of the group passed to reSpawn, sorted by name so that a random index maps to a fixed
 * position, and the stance and attack animations are chosen by the target waypoint's name. death
 * and explode stop any running coroutines and lead through IsDying, or straight to IsDead, which
 * parks the enemy at its starting position until reSpawn or reStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class AdvancedTerroristAI : MonoBehaviour {
	
	public GameObject shadow;
	public GameObject headshotBlood;
	public AudioClip SplatSfx;	
	public bool HasShield = false;
	public bool RollAttackOnly = false;
	public AudioClip mgSfx;
	public AudioClip hitSfx1;
	public AudioClip hitSfx2;
	public AudioClip hitSfx3;
	public AudioClip fallSfx;
	public int mySpeed = 5;
	int CoverType;
	/// <summary>
	/// 1 means strafe while facing the player on the next move; any other value means run while
	/// facing the waypoint. newCover rerolls it to 0 or 1.
	/// </summary>
	int RunorStrafe;
	Transform TargetWaypoint;
	Transform oldWayPoint;
	Transform wayPointGroup;
	/// <summary>
	/// Children of wayPointGroup, rebuilt and sorted by name on each cover pick.
	/// </summary>
	GameObject[] dynamicPoints;
	public bool Alive;
	public bool canSpawn;
	Transform SpawnPoint;
	public GameObject bulletManager;
	Transform gunMuzzle;
	public GameObject muzzleFlash;
	/// <summary>
	/// Current state read by Update, which acts on it only when working is false.
	/// </summary>
	AAIState aiState = new AAIState ();
	/// <summary>
	/// Index into the sorted dynamicPoints of the cover last chosen; newCover compares against it
	/// to detect a repeat roll.
	/// </summary>
	private int oldCover;
	private string waypointName;
	/// <summary>
	/// Either "stand" or "crouch". It decides whether newCover must stand up first, whether
	/// goToCover must crouch, and which death animation plays.
	/// </summary>
	private string myPosition;
	public string ani;
	/// <summary>
	/// Set by stopAndPop for each waypoint: -0.6 on left waypoints, 0.7 on right ones and 0 at the
	/// center.
	/// </summary>
	public float deathOffset;
	public GameObject Gib;
	/// <summary>
	/// Position captured in Start; dead or exploded enemies are moved back here.
	/// </summary>
	private Vector3 spawnPos;
	public Transform ModelPosition;
	public float MinTimeToFire = 1.0f;
	public float MaxTimeToFire = 4.0f;
	public GameObject playerBox;
	/// <summary>
	/// 1 plays the headshot death and 2 a randomized body death; it is set from death's argument.
	/// </summary>
	public int deathtype = 1;
	/// <summary>
	/// Busy flag. Update sets it when it starts a handler, and the handler clears it when it
	/// finishes, so Update does not start another handler until the current one is done.
	/// </summary>
	public bool working;

	/// <summary>
	/// Marks the enemy alive and not spawnable, stands it at spawnPoint and queues FindCover;
	/// clearing working lets the next Update start firstCover. dynWaypoint's children become the
	/// cover set, so it needs at least one child.
	/// </summary>
	public virtual void reSpawn (GameObject dynWaypoint, Transform spawnPoint, int runorStrafe, int coverType)
	{
		Alive = true;
		canSpawn = false;
		myPosition = "stand";
		CoverType = coverType;
		RunorStrafe = runorStrafe;
		wayPointGroup = dynWaypoint.transform;
		SpawnPoint = spawnPoint;
		GetComponent<Animation>().Play ("idle");
		transform.position = SpawnPoint.transform.position;
		aiState = AAIState.FindCover;
		working = false;
		
		if (shadow)
			shadow.GetComponent<Renderer>().enabled = true;
	}
	/// <summary>
	/// Accessors for Alive and canSpawn; canSpawn stays false from reSpawn until isDead parks the
	/// body.
	/// </summary>
	public virtual bool isAlive(){
		return Alive;
	}
	
	
	public virtual bool canISpawn(){
		return canSpawn;
	}
	
	public virtual void firstCover(){
		// Integer Random.Range excludes the max, so the index runs from 0 to childCount-1; for
		// example, four children give 0 to 3.
		int randNum = UnityEngine.Random.Range (0, wayPointGroup.GetChildCount ());
		oldCover = randNum;
		
		dynamicPoints = new GameObject[wayPointGroup.GetChildCount ()];
		var i = 0;
		foreach (Transform temp in wayPointGroup) {
			if (i < wayPointGroup.GetChildCount ()) {
				dynamicPoints [i] = temp.gameObject;
				i++;
			}
		}
		
		// Sorting by name makes a given index always mean the same waypoint, whatever the
		// hierarchy order of the children.
		Array.Sort (dynamicPoints, (g1, g2) => String.Compare (g1.name, g2.name));
		
		waypointName = dynamicPoints [randNum].gameObject.name;
		TargetWaypoint = dynamicPoints [randNum].transform;
		Quaternion targetRotation = Quaternion.LookRotation(TargetWaypoint.transform.position - transform.position);
		transform.rotation = targetRotation;
		GetComponent<Animation>().Play ("run");
		aiState = AAIState.MoveTo;
		working = false;
	}

	/// <summary>
	/// Picks the next cover at random. Rolling the current index keeps the enemy in place and sends
	/// it straight back to InCover, so it fires again from the same spot.
	/// </summary>
	public virtual IEnumerator newCover(){
		int randNum = UnityEngine.Random.Range (0, wayPointGroup.GetChildCount ());
		RunorStrafe = UnityEngine.Random.Range (0, 2);
		dynamicPoints = new GameObject[wayPointGroup.GetChildCount ()];
		var i = 0;
		foreach (Transform temp in wayPointGroup) {
			if (i < wayPointGroup.GetChildCount ()) {
				dynamicPoints [i] = temp.gameObject;
				i++;
			}
		}
		Array.Sort (dynamicPoints, (g1, g2) => String.Compare (g1.name, g2.name));
		
		if (oldCover == randNum) {
			aiState = AAIState.InCover;
			working = false;
		} else {
			waypointName = dynamicPoints [randNum].gameObject.name;
			TargetWaypoint = dynamicPoints [randNum].transform;
			
			// A crouched enemy plays the stand-up clip and waits its full length before moving;
			// the wait is skipped if the enemy is no longer alive.
			if (myPosition == "crouch"){
				if (Alive) {
					GetComponent<Animation>().Play ("crouch_cnt_oc");
					yield return new WaitForSeconds (GetComponent<Animation>()["crouch_cnt_oc"].length);
				}
				myPosition = "stand";
			}
			oldCover = randNum;
			
			Quaternion targetRotation = Quaternion.LookRotation(TargetWaypoint.transform.position - transform.position);
			transform.rotation = targetRotation;
			// For a strafe, lookAtPlayer overwrites the rotation just set, so the enemy slides to
			// the waypoint while facing the player; a run keeps facing the waypoint.
			if (RunorStrafe == 1) {
				lookAtPlayer();
				GetComponent<Animation>().Play ("strafe");
				aiState = AAIState.MoveTo;
				working = false;
			} else {
				GetComponent<Animation>().Play ("run");
				aiState = AAIState.MoveTo;
				working = false;
			}
		}
	}
	/// <summary>
	/// Runs once per frame while in MoveTo, since it clears working at once. Lerp by
	/// deltaTime*mySpeed/distance moves a fixed mySpeed units per second: with mySpeed 5, deltaTime
	/// 0.02 and 10 units left, t is 0.01 and the step is 0.1 units. Lerp clamps t at 1, so the last
	/// step lands on the waypoint; the state changes to InCover only on a frame where the measured
	/// distance is exactly zero.
	/// </summary>
	public virtual void moveTo(){
		float distance = Vector3.Distance(transform.position, TargetWaypoint.position);
		if(distance > 0){
			transform.position = Vector3.Lerp (transform.position, TargetWaypoint.position, Time.deltaTime*mySpeed/distance);
		}else{
			aiState = AAIState.InCover;
		}
		working = false;
	}
	
	/// <summary>
	/// After a random pause between MinTimeToFire and MaxTimeToFire, plays the pop-out, shooting
	/// and back-to-cover clips for the current waypoint, polling IsPlaying each frame so each clip
	/// ends before the next begins. The three-shot burst runs as a separate coroutine alongside the
	/// shooting clip. A waypoint name that matches no branch only pauses before NewCover.
	/// </summary>
	public virtual IEnumerator stopAndPop() {
		float waitforit = UnityEngine.Random.Range (MinTimeToFire, MaxTimeToFire);
		if (Alive)
			yield return new WaitForSeconds (waitforit);
		
		if (waypointName == "WayPointLtC") {
			myPosition = "crouch";
			deathOffset = -0.6f;
			GetComponent<Animation>().Play ("crouch_lt_oc");
			while (GetComponent<Animation>().IsPlaying("crouch_lt_oc"))
				yield return null;
			myPosition = "crouch";
			GetComponent<Animation>().Play ("crouch_lt_shooting");
			// A burst with no initial delay fires at 0.2, 0.4 and 0.6 s after the shooting clip
			// starts.
			StartCoroutine (shootBullet (0, .2f, 3));
			while (GetComponent<Animation>().IsPlaying("crouch_lt_shooting"))
				yield return null;
			GetComponent<Animation>().Play ("crouch_lt_tc");
			while (GetComponent<Animation>().IsPlaying("crouch_lt_tc"))
				yield return null;
			myPosition = "crouch";
		}
		if (waypointName == "WayPointLt") {
			myPosition = "stand";
			deathOffset = -0.6f;
			GetComponent<Animation>().Play ("stand_lt_oc");
			while (GetComponent<Animation>().IsPlaying("stand_lt_oc"))
				yield return null;
			myPosition = "stand";
			GetComponent<Animation>().Play ("stand_lt_shooting");
			StartCoroutine (shootBullet (0, .2f, 3));
			while (GetComponent<Animation>().IsPlaying("stand_lt_shooting"))
				yield return null;
			GetComponent<Animation>().Play ("stand_lt_tc");
			while (GetComponent<Animation>().IsPlaying("stand_lt_tc"))
				yield return null;
			myPosition = "stand";
		}
		if (waypointName == "WayPointRt") {
			myPosition = "stand";
			deathOffset = 0.7f;
			GetComponent<Animation>().Play ("stand_rt_oc");
			while (GetComponent<Animation>().IsPlaying("stand_rt_oc"))
				yield return null;
			myPosition = "stand";
			GetComponent<Animation>().Play ("stand_rt_shooting");
			// Right and center bursts start 0.1 s later, firing at 0.3, 0.5 and 0.7 s.
			StartCoroutine (shootBullet (.1f, .2f, 3));
			while (GetComponent<Animation>().IsPlaying("stand_rt_shooting"))
				yield return null;
			GetComponent<Animation>().Play ("stand_rt_tc");
			while (GetComponent<Animation>().IsPlaying("stand_rt_tc"))
				yield return null;
			myPosition = "stand";
		}
		if (waypointName == "WayPointRtC") {
			myPosition = "crouch";
			deathOffset = 0.7f;
			GetComponent<Animation>().Play ("crouch_rt_oc");
			while (GetComponent<Animation>().IsPlaying("crouch_rt_oc"))
				yield return null;
			myPosition = "crouch";
			GetComponent<Animation>().Play ("crouch_rt_shooting");
			StartCoroutine (shootBullet (.1f, .2f, 3));
			while (GetComponent<Animation>().IsPlaying("crouch_rt_shooting"))
				yield return null;
			GetComponent<Animation>().Play ("crouch_rt_tc");
			while (GetComponent<Animation>().IsPlaying("crouch_rt_tc"))
				yield return null;
			myPosition = "crouch";
		}
		if (waypointName == "WayPointCnt") {
			myPosition = "crouch";
			deathOffset = 0;
			GetComponent<Animation>().Play ("crouch_cnt_oc");
			while (GetComponent<Animation>().IsPlaying("crouch_cnt_oc"))
				yield return null;
			// At the center the enemy counts as standing while the shooting clip plays, so a death
			// at that moment picks the standing death set.
			myPosition = "stand";
			GetComponent<Animation>().Play ("crouch_cnt_shooting");
			StartCoroutine (shootBullet (.1f, .2f, 3));
			while (GetComponent<Animation>().IsPlaying("crouch_cnt_shooting"))
				yield return null;
			GetComponent<Animation>().Play ("crouch_cnt_tc");
			while (GetComponent<Animation>().IsPlaying("crouch_cnt_tc"))
				yield return null;
			myPosition = "crouch";
		}
		if(Alive)
			aiState = AAIState.NewCover;
		working = false;
	}
	
	/// <summary>
	/// Each shot first waits fireDelay, then fires a bullet from gunMuzzle toward playerBox,
	/// flashes the muzzle and plays the gun sound. The burst runs apart from stopAndPop, and
	/// StopAllCoroutines in death or explode ends any unfinished burst.
	/// </summary>
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots){
		Debug.Log ("shooting");
		yield return new WaitForSeconds (iniDelay);
		int x = 0;
		while (x < numberofShots){
			Debug.Log ("Shooting Bullet " + x);
			yield return new WaitForSeconds (fireDelay);
			((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot (gunMuzzle, playerBox);
			((muzzleflash)muzzleFlash.GetComponent (typeof(muzzleflash))).fireOnce ();
			GetComponent<AudioSource>().PlayOneShot (mgSfx);
			x++;
		}
		
	}
	
	/// <summary>
	/// Depth-first search for a descendant named "bullet". A recursive call returns its own
	/// argument when nothing matches, so checking the returned name tells a real hit from a miss;
	/// with no match anywhere, the transform passed in is returned.
	/// </summary>
	public virtual Transform findBone(Transform parent) {
		foreach (Transform child in parent){
			if (child.name == "bullet") {
				return child;
			}
			
			Transform grandChild = findBone (child);
			if (grandChild.name == "bullet") {
				return grandChild;
			}
		}

        return parent;
	}
	
	public virtual void lookAtPlayer(){
		Vector3 playerOrientation = playerBox.transform.position - transform.position;
		// Zeroing the height difference limits the turn to yaw, so the enemy stays upright.
		playerOrientation.y = 0;
		Quaternion targetRotation = Quaternion.LookRotation(playerOrientation);
		transform.rotation = targetRotation;
	}

	
	/// <summary>
	/// Settles into cover at the target waypoint. Standing at a crouch waypoint plays the
	/// crouch-down clip, and the two standing waypoints play their into-cover clips, each waiting
	/// its clip length. The enemy then faces the player and hands over to Shooting.
	/// </summary>
	public virtual IEnumerator goToCover(){
		Debug.Log ("Going to Cover");
		if (myPosition == "stand" && (waypointName == "WayPointCnt" || waypointName == "WayPointLtC" || waypointName == "WayPointRtC")) {
			GetComponent<Animation>().Play ("crouch_cnt_tc");
			yield return new WaitForSeconds(GetComponent<Animation>()["crouch_cnt_tc"].length);
			myPosition = "crouch";
		}
		if (waypointName == "WayPointRt") {
			GetComponent<Animation>().Play("stand_rt_ic");
			yield return new WaitForSeconds(GetComponent<Animation>()["stand_rt_ic"].length);
			myPosition = "stand";
		}
		if (waypointName == "WayPointLt") {
			GetComponent<Animation>().Play("stand_lt_ic");
			yield return new WaitForSeconds(GetComponent<Animation>()["stand_lt_ic"].length);
			myPosition = "stand";
		}
		
		lookAtPlayer ();
		aiState = AAIState.Shooting;
		working = false;
		
	}
	
	/// <summary>
	/// Only the first hit counts, since later calls are ignored once Alive is false.
	/// StopAllCoroutines cancels any move, cover change or burst in progress before the dying state
	/// takes over.
	/// </summary>
	public virtual void death(int type){
		if (Alive) {
			if (shadow)
				shadow.GetComponent<Renderer>().enabled = false;
			Debug.Log ("death animation");
			StopAllCoroutines ();	
			deathtype = type;
			Alive = false;
			// Random.Range(0, 3) yields 0, 1 or 2; 0 falls to the else branch and plays hitSfx3.
			int hitSfx = UnityEngine.Random.Range (0, 3);
			if (hitSfx == 1) {
				GetComponent<AudioSource>().PlayOneShot (hitSfx1);
			} else if (hitSfx == 2) {
				GetComponent<AudioSource>().PlayOneShot (hitSfx2);
			} else {
				GetComponent<AudioSource>().PlayOneShot (hitSfx3);
			}	
			aiState = AAIState.IsDying;
			working = false;
		}
	}
	
	/// <summary>
	/// Skips the dying animation: the enemy moves to spawnPos at once while the Gib object is
	/// placed where it stood and told to splat, and the state goes straight to IsDead.
	/// </summary>
	public virtual void explode(){
		if (Alive) {
			Alive = false;	
			Vector3 savePos = transform.position;
			StopAllCoroutines ();	
			transform.position = spawnPos;
			Debug.Log ("gib's ahoy!");
			Gib.transform.position = savePos;
			((Gibs)Gib.gameObject.GetComponent (typeof(Gibs))).splat ();
			spawnPos = transform.position;
		
			aiState = AAIState.IsDead;
			working = false;
		}
	}
	
	public virtual IEnumerator isDying(){
		// Copies only x and z from ModelPosition into the root, leaving the height untouched.
		Vector3 newPos = transform.position;
		newPos.x = ModelPosition.position.x;
		transform.position = newPos;
		newPos = transform.position;
		newPos.z = ModelPosition.position.z;
		transform.position = newPos;
		if (deathtype == 2) {
			// Gives 1 to 3, since the integer max is excluded, and becomes the suffix _01 to _03
			// of the clip name.
			int rnddeath = UnityEngine.Random.Range (1, 4);
			if (myPosition == "stand") {
				GetComponent<Animation>().Play ("stand_cnt_death_0" + rnddeath);
				yield return new WaitForSeconds(GetComponent<Animation>()["stand_cnt_death_0" + rnddeath].length);
			}
			// When crouched at a waypoint name not listed here, no clip plays.
			if (myPosition == "crouch") {
				if (waypointName == "WayPointRtC") {
					GetComponent<Animation>().Play ("crouch_rt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["crouch_rt_death_0" + rnddeath].length);
				}
				if (waypointName == "WayPointLtC") {
					GetComponent<Animation>().Play ("crouch_lt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["crouch_lt_death_0" + rnddeath].length);
				}
				if (waypointName == "WayPointCnt") {
					GetComponent<Animation>().Play ("stand_cnt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["stand_cnt_death_0" + rnddeath].length);
				}
				if (waypointName == "WayPointCntC") {
					GetComponent<Animation>().Play ("crouch_cnt_death_0" + rnddeath);
					yield return new WaitForSeconds(GetComponent<Animation>()["crouch_cnt_death_0" + rnddeath].length);
				}
			}
		}
		// A headshot fires the blood effect and counts toward GGF.HeadShots. A deathtype other
		// than 1 or 2 goes straight to IsDead.
		if (deathtype == 1) {
			((muzzleflash)headshotBlood.GetComponent (typeof(muzzleflash))).fireOnce ();
			GetComponent<AudioSource>().PlayOneShot (SplatSfx);
			GGF.HeadShots++;
			GetComponent<Animation>().Play("death_headshot");
			yield return new WaitForSeconds(GetComponent<Animation>()["death_headshot"].length);
		}
		aiState = AAIState.IsDead;
		working = false;
	}
	
	
	/// <summary>
	/// The IsDead branch of Update leaves working set, so the state machine halts here until
	/// reSpawn or reStart clears it. The canSpawn check makes sure each life counts one kill and
	/// parks the enemy once.
	/// </summary>
	public virtual void isDead(){
		if (!canSpawn) {
			GGF.TotalKills++;

			transform.position = spawnPos;
			canSpawn = true;
		}
	}
	
	public virtual void Start () {	
		
		// The main camera is the target for aiming, facing and bullets.
		playerBox = GameObject.FindWithTag ("MainCamera");
		
		Alive = false;
		canSpawn = true;
		aiState = AAIState.DoNothing;
		// With no "bullet" descendant, the muzzle falls back to the enemy's own transform.
		gunMuzzle = findBone (transform);
		spawnPos = transform.position;
	}
	
	/// <summary>
	/// Returns the enemy to an idle, spawnable state without counting a kill or moving it.
	/// </summary>
	public virtual void reStart(){
		Alive = false;
		canSpawn = true;
		aiState = AAIState.DoNothing;
		working = false;
	}
	
	/// <summary>
	/// The DoNothing branch also sets working and leaves it set, so an idle enemy stays idle until
	/// reSpawn clears the flag.
	/// </summary>
	public virtual void Update () {
		if (!working) {
			working = true;
			if (aiState == AAIState.FindCover) {
				StartCoroutine ("firstCover"); 
			} else if (aiState == AAIState.Shooting) {
				StartCoroutine ("stopAndPop"); 
			} else if (aiState == AAIState.MoveTo) {
				StartCoroutine ("moveTo");
			} else if (aiState == AAIState.InCover) {
				StartCoroutine ("goToCover"); 
			} else if (aiState == AAIState.IsDying) {
				StartCoroutine ("isDying");
			} else if (aiState == AAIState.NewCover) {
				StartCoroutine ("newCover");
			} else if (aiState == AAIState.IsDead) {
				isDead ();
				Debug.Log ("State IsDead fired off");
			} else if (aiState == AAIState.DoNothing) {
			}
		}
	}
	
	public virtual void Main () {}
}
