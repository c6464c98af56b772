/*
 * Runs an enemy as a small state machine stepped from Update. When working is false, Update sets
 * it true and dispatches the handler for eliteaiState, and each handler picks the next state and
 * clears working when it finishes. After reSpawn places the enemy and selects FindCover,
 * lookAtPlayer turns it and selects Shooting, and stopAndPop's pop-up burst returns to FindCover,
 * so the two alternate while the enemy is alive. death interrupts any handler and selects IsDying,
 * whose animation leads to IsDead. There isDead returns the enemy to its start position and
 * releases its place in ActiveEnemies.count. Start and reStart leave it idle in DoNothing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class EliteSoldierAI : MonoBehaviour
{
	public float viewDistance = 100.0F;

	public Vector3 mySpawn;

	public GameObject playerBox;

	public GameObject muzzleFlash;

	public GameObject muzzleFlash2;

	public bool cover = true;

	public bool canSpawn = true;
	private bool shooting;

	public string myPosition = "crouch";

	public AudioClip hitSfx1;
	public AudioClip hitSfx2;
	public AudioClip hitSfx3;

	public bool Alive = true;

	public float deathOffset;

	public AudioClip mgSfx;

	public GameObject bulletManager;

	public Transform gunMuzzle;
	public Transform gunMuzzle2;

	public float shootDelay = 0.1f;

	public float shotSpacing = 0.01f;

	public int numberOfShots = 8;

	public GameObject MyTarget;

	private EliteAIState eliteaiState;

	/// <summary>
	/// Changes only where bullets are aimed; turning still follows playerBox.
	/// </summary>
	public virtual void  SetTarget ( GameObject target  )
	{
		MyTarget = target;
	}

	public virtual void  Start (){
		mySpawn = transform.position;
		// The enemy begins inactive; only reSpawn sets Alive and moves it out of DoNothing.
		Alive = false;
		canSpawn = true;
		shooting = false;

		eliteaiState = EliteAIState.DoNothing;
		
		playerBox = GameObject.FindWithTag("MainCamera");
		MyTarget = playerBox;
	}

	public virtual void  reStart (){
		Alive = false;
		canSpawn = true;
		shooting = false;
	
		eliteaiState = EliteAIState.DoNothing;
	
		working = false;
	}

	public virtual void  reSpawn ( Transform spawnPoint  ){
		Alive = true;
		myPosition = "crouch";
	
		GetComponent<Animation>().Play("es_ic_crouch");
		shooting = false;
		// canSpawn stays false until isDead, which relies on it to decrement ActiveEnemies.count
		// once per spawn.
		canSpawn = false;
	
		transform.position = spawnPoint.transform.position;
	
		eliteaiState = EliteAIState.FindCover;
	
		working = false;
	}

	public virtual IEnumerator shootBullet ( float iniDelay,   float fireDelay,   int numberofShots  )
	{
		if(Alive){
			yield return new WaitForSeconds(iniDelay);
			for(int x = 0; x < numberofShots; x++)
			{
				// Even shots leave gunMuzzle and odd shots leave gunMuzzle2, so the default 8
				// shots give 4 per barrel, spaced 0.01 s apart.
				if(x%2 == 0)
				{
					yield return new WaitForSeconds(fireDelay);
					((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, MyTarget);
					((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
					GetComponent<AudioSource>().PlayOneShot(mgSfx);
				}else{
					yield return new WaitForSeconds(fireDelay);
					((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle2, MyTarget);
					((muzzleflash)muzzleFlash2.GetComponent(typeof(muzzleflash))).fireOnce();
					GetComponent<AudioSource>().PlayOneShot(mgSfx);
				}
			}
		}
	}

	public virtual void  death ( int type  ){
		if(Alive)
		{
			// Stops the running state coroutine and any burst in progress; clearing working below
			// lets Update start isDying on the next frame.
			StopAllCoroutines();
			Alive = false;

			// Integer Range(0, 3) returns 0, 1 or 2. A 1 or 2 picks the first two clips, and 0
			// falls through to hitSfx3.
			int hitSnd = UnityEngine.Random.Range(0, 3);

			if(hitSnd == 1)
				GetComponent<AudioSource>().PlayOneShot(hitSfx1);
			else if(hitSnd == 2)
				GetComponent<AudioSource>().PlayOneShot(hitSfx2);
			else
				GetComponent<AudioSource>().PlayOneShot(hitSfx3);

			eliteaiState = EliteAIState.IsDying;

			working = false;
		}
    }

	public virtual IEnumerator isDying (){
		// With integer bounds, Range(1, 2) returns only 1, so es_death_01 is played.
		int rnddeath = UnityEngine.Random.Range(1, 2);
		GetComponent<Animation>().Play("es_death_0" + rnddeath);
	
		yield return new WaitForSeconds(GetComponent<Animation>()["es_death_0" + rnddeath].length);
	
		eliteaiState = EliteAIState.IsDead;
	
		working = false;
	}

	/// <summary>
	/// Leaves working true and the state at IsDead, so Update dispatches nothing more until reStart
	/// or reSpawn clears working.
	/// </summary>
	public virtual void  isDead (){
		Debug.Log("Static Enemy " + gameObject.name.ToString() + " is DEAD!!!!!");
		transform.position = mySpawn;
	
		// This guard keeps a repeated call from decrementing the count twice for one spawn.
		if(canSpawn == false)
		{
			ActiveEnemies.count--;
			Alive = false; 
			canSpawn = true;
		}
	}
	
	///Make sure enemy  looks at target

	public virtual void  lookAtPlayer (){
		Vector3 newPlayerTarget = playerBox.transform.position - transform.position;
		newPlayerTarget.y = 0;
		
		Quaternion newRotation = Quaternion.LookRotation(newPlayerTarget);
		transform.rotation = newRotation;
	
		eliteaiState = EliteAIState.Shooting;
	
		working = false;
	}

	

	public virtual IEnumerator stopAndPop (){
		if(Alive)
		{
			shooting = true;
			// Hides for a random 1.5 to 3.5 seconds before rising.
			float waitforit = UnityEngine.Random.Range(1.5f, 3.5f);

			yield return new WaitForSeconds(waitforit);
		
			myPosition = "crouch";
		
			deathOffset = 0;
		}
	
		if(Alive)
		{
			GetComponent<Animation>().Play("es_oc_center");
			while (GetComponent<Animation>().IsPlaying("es_oc_center"))
				yield return null;
		}
	
		if(Alive)
		{
			myPosition = "stand";
			GetComponent<Animation>().Play("es_shooting_cnt");
			// The burst runs as its own coroutine, while this one waits only on the shooting
			// animation.
			StartCoroutine(shootBullet(shootDelay, shotSpacing, numberOfShots));
			
			while (GetComponent<Animation>().IsPlaying("es_shooting_cnt"))
				yield return null;
		}
	
		if(Alive)
		{
			GetComponent<Animation>().Play("es_tc_cnt");
			
			while (GetComponent<Animation>().IsPlaying("es_tc_cnt"))
				yield return null;
		}
	
		myPosition = "crouch";
		shooting = false;
		eliteaiState = EliteAIState.FindCover;
		working = false;
	}

	public virtual bool  isAlive (){
		return Alive;
	}

	/// <summary>
	/// Reads canSpawn, which is false from reSpawn until isDead returns the enemy.
	/// </summary>
	public virtual bool  canISpawn (){
		return canSpawn;
	}

	public bool working;
	
	private float vdistance;
	
	public virtual void  Update (){
		// working keeps Update from starting a second handler while one is still running.
		if(working == false)
		{
			working = true;
			switch(eliteaiState)
			{
			case EliteAIState.FindCover:
				StartCoroutine("lookAtPlayer");
				break;
			
			case EliteAIState.Shooting:
				StartCoroutine("stopAndPop");
				break;
			
			case EliteAIState.IsDying:
				StartCoroutine("isDying");
				break;
			
			case EliteAIState.IsDead:
				isDead();
				Debug.Log("State IsDead fired off");
				break;
			
			case EliteAIState.DoNothing:
				break;
			
			
			
			}
		}
	}
}
