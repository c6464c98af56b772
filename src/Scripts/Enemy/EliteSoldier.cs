/*
 * Drives a stationary enemy that, while alive and within viewDistance of PlayerObject, turns
 * toward the main-camera object and repeats a pop-up cycle: it waits, rises from a crouch, fires a
 * burst through the bullet manager and drops back. Update starts stopAndPop only while the
 * shooting flag is clear, and the coroutine clears it at its end, so one cycle runs at a time.
 * death stops every coroutine and plays one of three death animations. After that animation's
 * length, isDying hands off to isDead, which counts the kill. resetEnemy revives the enemy and can
 * place it at one of the waypoints gathered in Start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class EliteSoldier : MonoBehaviour
{
	public float viewDistance = 100.0F;

	public GameObject[] movetoPoints;

	public Transform wayPointGroup;

	public Transform PlayerObject;

	public GameObject muzzleFlash;

	public bool cover = true;
	private int currentPoint;

	public bool canSpawn = true;
	private bool shooting;

	public string myPosition = "stand";

	public AudioClip hitSfx;

	public bool Alive = true;

	public float deathOffset;

	public AudioClip mgSfx;

	public GameObject bulletManager;

	public Transform gunMuzzle;

	public float shootDelay = 0.1f;

	public float shotSpacing = 0.1f;

	public int numberOfShots = 4;

	private float vdistance;

	public GameObject playerBox;

	public virtual void  Start (){
		playerBox = GameObject.FindWithTag("MainCamera");
		// Sizes the array to the child count of wayPointGroup and fills it in child order, which
		// is the order resetEnemy indexes into.
		movetoPoints = new GameObject[wayPointGroup.GetChildCount()];
		int childCnter = 0;
		foreach(Transform child in wayPointGroup)
		{
			if(childCnter < wayPointGroup.GetChildCount())
			{
				movetoPoints[childCnter] = child.gameObject;
				childCnter++;
			}

		}
		Alive = true;
		canSpawn = true;
		shooting = false;
	}

	public virtual IEnumerator shootBullet ( float iniDelay,   float fireDelay,   int numberofShots  )
{
	if(Alive){
		yield return new WaitForSeconds(iniDelay);
		// With the defaults (0.1 s initial delay, 0.1 s spacing, 4 shots), the shots fire about
		// 0.2, 0.3, 0.4 and 0.5 s after the coroutine starts.
		for(int x = 0; x < numberofShots;)
		{
			yield return new WaitForSeconds(fireDelay);
			((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, playerBox);
			((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
			GetComponent<AudioSource>().PlayOneShot(mgSfx);
			x++;
		}
	}
}

	public virtual IEnumerator isDying (  float hold  )
{
	Alive = false;
	canSpawn = false;
	
	yield return new WaitForSeconds(hold);
	isDead();
}

	public virtual void  isDead (){
		GGF.TotalKills++;
		Alive = false;
		canSpawn = true; 
}

	public virtual void  lookAtPlayer (){
		Quaternion newRotation = Quaternion.LookRotation(new Vector3(playerBox.transform.position.x, transform.position.y , playerBox.transform.position.z ) - transform.position);
		transform.rotation = newRotation;
	}

	public virtual void  death ( int type ){
		// This runs before isDying is started below, so it cancels any firing cycle without
		// cancelling the new death timer.
		StopAllCoroutines();

		if(Alive)
		{
			Alive = false; 
			GetComponent<AudioSource>().PlayOneShot(hitSfx);
			
			// Integer Random.Range excludes its maximum, so deathVar is 1, 2 or 3, which selects
			// stand_cnt_death_01 to _03.
			int deathVar = UnityEngine.Random.Range(1, 4);
			
			StartCoroutine(isDying(GetComponent<Animation>()["stand_cnt_death_0" + deathVar].length));
			GetComponent<Animation>().Play("stand_cnt_death_0" + deathVar);
		}
    }
	
	

	public virtual IEnumerator stopAndPop (){
		if(Alive)
		{
			shooting = true;
			// Integer Range(1, 3) gives a wait of 1 or 2 seconds in cover before rising.
			int waitforit = UnityEngine.Random.Range(1, 3);

			yield return new WaitForSeconds(waitforit);
		
			myPosition = "crouch";
		
			deathOffset = 0;
		}
	
		if(Alive)
		{
			GetComponent<Animation>().Play("crouch_cnt_oc");
			while (GetComponent<Animation>().IsPlaying("crouch_cnt_oc"))
				yield return null;
		}
	
		if(Alive)
		{
			myPosition = "stand";
			GetComponent<Animation>().Play("crouch_cnt_shooting");
			StartCoroutine(shootBullet(shootDelay, shotSpacing, numberOfShots));
			
			while (GetComponent<Animation>().IsPlaying("crouch_cnt_shooting"))
				yield return null;
		}
	
		if(Alive)
		{
			GetComponent<Animation>().Play("crouch_cnt_tc");
			
			while (GetComponent<Animation>().IsPlaying("crouch_cnt_tc"))
				yield return null;
		}
	
		myPosition = "crouch";
		shooting = false;
	}

	public virtual void  resetEnemy ( int setPoint  ){
		GetComponent<Animation>().Play("idle");
		Alive = true;
		canSpawn = true;
		// Clearing shooting lets Update start a fresh pop-up cycle once the enemy is in view
		// again.
		shooting = false;
	
		if(setPoint < movetoPoints.Length)
		{
			transform.position = movetoPoints[setPoint].transform.position;
		}
	}
	private Vector3 newPlayerTarget;
	public virtual void  Update (){
		if(Alive)
		{
			// Only the player's height is set to 0; this object's own y is kept, so its height
			// above ground adds to the measured distance.
			newPlayerTarget = new Vector3(PlayerObject.position.x, 0 , PlayerObject.position.z); 
			vdistance = Vector3.Distance(transform.position, newPlayerTarget);
			
			if(vdistance < viewDistance )
			{
				lookAtPlayer();
				
				if(!shooting)
					StartCoroutine(stopAndPop());
			}
		}

	}
}
