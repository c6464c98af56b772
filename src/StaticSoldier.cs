using UnityEngine;
using System.Collections;

/// <summary>
/// Cover-shooting enemy run as a state machine: Update starts one routine for the current state,
/// and each routine clears working when it ends so the next state can start.
/// </summary>
[System.Serializable]
public class StaticSoldier : MonoBehaviour {
	
	public float viewDistance = 100.0f;
	public Transform mySpawn;
	
	public Transform PlayerObject;
	
	public GameObject muzzleFlash;
	
	public bool cover = true;
	public bool canSpawn = true;
	bool shooting = false;
	
	public string myPosition = "crouch";
	
	public AudioClip hitSfx1;
	
	public AudioClip hitSfx2;
	
	public AudioClip hitSfx3;
	
	public bool Alive = true;
	
	public float deathOffset;
	
	public AudioClip mgSfx;
	
	public GameObject bulletManager;
	
	public Transform gunMuzzle;
	
	public float shootDelay = 0.1f;
	
	public float shotSpacing = 0.2f;
	
	public int numberOfShots = 3;
	
	public GameObject Gib;
	
	//for JustShoot AI thats not sensative to COVER
	public bool justshoot = false;
	
	Vector3 spawnPos;
	
	RocketAIState rocketsaiState;
	
	float vdistance;
	
	public GameObject playerBox;
	
	public GameObject MyTarget;
	
	public float MinWait = 0.2f;
	public float MaxWait = 3.0f;

	//Will block this AI's update control cycle until its finished
	public bool working = false;
	
	public virtual void Start ()
	{
		playerBox = GameObject.FindWithTag("MainCamera");
		MyTarget = playerBox;
		spawnPos = transform.position;
		// Start leaves the soldier dead, spawnable and in DoNothing, so it stays idle until
		// reSpawn or reSpawnAltTarget is called.
		Alive = false;
		canSpawn=true;
		shooting = false;
		rocketsaiState = RocketAIState.DoNothing;
	}
	
	
	public virtual void reStart()
	{
		Alive = false;
		canSpawn=true;
		shooting = false;
		rocketsaiState = RocketAIState.DoNothing;
		working = false;
		
	}
	
	
	
	public virtual void reSpawn(Transform spawnPoint)
	{
		Alive = true;
		myPosition= "crouch";
		GetComponent<Animation>().Play("crouch_cnt_ic");
		shooting = false;
		canSpawn=false;
		//move me to spawn
		transform.position = spawnPoint.transform.position;
		MyTarget = playerBox;
		
		//rotatetowards target via its flatline plane a.k.a flat.
		Vector3 flatVectorToTarget = playerBox.transform.position - transform.position;
		// Zeroing y keeps the turn about the vertical axis only, so the soldier never tilts toward
		// a target above or below it.
		flatVectorToTarget.y=0;
		transform.rotation = Quaternion.LookRotation(flatVectorToTarget);
		
	
		//If not just shoot, then hide and pop up shoot and then rehide is the routine
		if(!justshoot)
			rocketsaiState = RocketAIState.FindCover;
		
		//If just shoot, pop up and shoot without all the hide fun.
		else
			rocketsaiState = RocketAIState.JustShoot;
		
		working = false;
	}
	
	
	public virtual void reSpawnAltTarget(Transform spawnPoint, GameObject targetPoint)
	{
		Alive = true;
		myPosition= "crouch";
		GetComponent<Animation>().Play("crouch_cnt_tc");
		shooting = false;
		canSpawn=false;
		//move me to spawn
		transform.position = spawnPoint.transform.position;
		
		//target point player by default or specific target here;
		MyTarget = targetPoint;
		
		
		//rotatetowards target via its flatline plane a.k.a flat.
		Vector3 flatVectorToTarget = MyTarget.transform.position - transform.position;
		flatVectorToTarget.y=0;
		transform.rotation = Quaternion.LookRotation(flatVectorToTarget);
		
	
		//If not just shoot, then hide and pop up shoot and then rehide is the routine
		if(!justshoot)
			rocketsaiState = RocketAIState.FindCover;
		
		//If just shoot, pop up and shoot without all the hide fun.
		else
			rocketsaiState = RocketAIState.JustShoot;
		
		
		
		working = false;
	}
	

	
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots) 
	{
		// Alive is only checked before the first wait; death and explode end a volley early
		// through StopAllCoroutines.
		if(Alive){
			yield return new WaitForSeconds(iniDelay);
			
			// Each shot waits fireDelay first, so with the defaults (0.1 then 0.2 spacing, 3
			// shots) shots land about 0.3, 0.5 and 0.7 seconds after the call.
			for(int x=0; x < numberofShots; x++)
			{
				yield return new WaitForSeconds(fireDelay);
				
				bulletManager.GetComponent<EnemyBullets>().shoot(gunMuzzle, MyTarget);
	
				muzzleFlash.GetComponent<muzzleflash>().fireOnce();
	
				GetComponent<AudioSource>().PlayOneShot(mgSfx);
			}
		}
	}
	
	
	public virtual void death(int type)
	{
		// The Alive guard keeps a second hit on a dead soldier from counting another kill or
		// replaying a hit sound.
		if(Alive)
		{
			// Running routines are stopped first so none of them can overwrite the IsDying state
			// set below when it finishes.
			StopAllCoroutines();
			GGF.TotalKills+=1;
			Alive = false;
			// The int overload excludes the upper bound, so hitsfx is 0, 1 or 2; 0 falls through
			// to hitSfx3.
			int hitsfx = Random.Range(0,3);
			
			if(hitsfx==1){
				GetComponent<AudioSource>().PlayOneShot(hitSfx1);
			}
			
			else if(hitsfx==2){
				GetComponent<AudioSource>().PlayOneShot(hitSfx2);
			}
			
			else{
				GetComponent<AudioSource>().PlayOneShot(hitSfx3);
			}
			
			rocketsaiState = RocketAIState.IsDying;
			working = false;
			
		}
	}
	
	
	public virtual void explode()
	{
		StopAllCoroutines();
		// The position is taken before the teleport back to spawnPos so the gibs appear where the
		// soldier stood.
		Vector3 gibpos = transform.position;
		transform.position = spawnPos;
		Debug.Log ("gib's ahoy!");
		if (Alive){
			Gib.transform.position = gibpos;
			Gib.gameObject.GetComponent<Gibs> ().splat ();
		}
		Alive = false;
		spawnPos = transform.position;	
		rocketsaiState = RocketAIState.IsDying;
		working = false;
	}
	
	
	//locks the AI states until their death animation is finished.
	public virtual IEnumerator isDying()
	{
		// Range(1,4) gives 1 to 3, picking stand_cnt_death_01 to _03; waiting for that clip's
		// length makes IsDead follow the animation's end.
		int rnddeath = Random.Range(1,4);
		GetComponent<Animation>().Play("stand_cnt_death_0"+rnddeath);
		
		yield return new WaitForSeconds(GetComponent<Animation>()["stand_cnt_death_0"+rnddeath].length);
		rocketsaiState = RocketAIState.IsDead;
		working = false;	
	}
	
	
	public virtual void isDead()
	{
		Debug.Log ("Static Enemy "+this.gameObject.name.ToString()+" is DEAD!!!!!");
		
		// reSpawn clears canSpawn, so the count is only decremented for a soldier that was spawned
		// and not yet released. The IsDead branch in Update never clears working, so this runs
		// once and the soldier idles until a respawn.
		if (!canSpawn){
			ActiveEnemies.count -=1;
			Alive = false;
			canSpawn = true;
			transform.position = spawnPos;
		}
	}
	
	
	
	
	public virtual IEnumerator lookAtPlayer()
	{		
		//rotatetowards target via its flatline plane a.k.a flat.
		Vector3 flatVectorToTarget = MyTarget.transform.position - transform.position;
		flatVectorToTarget.y=0;
		transform.rotation = Quaternion.LookRotation(flatVectorToTarget);
		
		//wait
		yield return new WaitForSeconds(0.5f);
		Debug.Log ("Static Soldier: Looking At Player");
		rocketsaiState = RocketAIState.Shooting;
		working = false;
	}
	
	public virtual IEnumerator justShoot()
	{
		//random shoot timer to prevent AI synch syndrom
		if(Alive){
			shooting = true;
			
			// Random wait, 0.2 to 3 seconds by default, so soldiers do not pop up in unison.
			float waitforit = Random.Range(MinWait,MaxWait);
			yield return new WaitForSeconds(waitforit);
			deathOffset = 0;
		}
		
		// Alive is checked again after every wait because reStart can clear it without stopping
		// this routine.
		if (Alive){
			myPosition= "stand";
			// The volley runs as its own coroutine and the loop below waits only for the
			// animation, so shots can still be firing when this routine ends.
			GetComponent<Animation>().Play("crouch_cnt_shooting");

			//it will come out firing
			StartCoroutine(shootBullet (shootDelay, shotSpacing, numberOfShots));
		
			while(GetComponent<Animation>().IsPlaying("crouch_cnt_shooting")) yield return null;
		}
		
		shooting = false;
		// Re-entering JustShoot repeats the wait-and-fire cycle with no cover step.
		rocketsaiState = RocketAIState.JustShoot;
		working = false;
	}
	
	
	//Routine Stop and Pop
	public virtual IEnumerator stopAndPop()
	{
		//random shoot timer to prevent AI synch syndrom
		if(Alive){
			shooting = true;
			
			float waitforit = Random.Range(MinWait,MaxWait);
			yield return new WaitForSeconds(waitforit);
			myPosition= "crouch";
			deathOffset = 0;
		}
		
		//play move out of cover A-O-C
		if (Alive){
			GetComponent<Animation>().Play("crouch_cnt_oc");
		
			while(GetComponent<Animation>().IsPlaying("crouch_cnt_oc")) yield return null;
		}
		
		//have played move out of cover A-O-C
		if (Alive){
			Debug.Log ("Static Soldier: Shooting At Player");
			myPosition= "stand";
			GetComponent<Animation>().Play("crouch_cnt_shooting");
	
			//it will come out firing
			StartCoroutine(shootBullet (shootDelay, shotSpacing, numberOfShots));
		
			while(GetComponent<Animation>().IsPlaying("crouch_cnt_shooting")) yield return null;
		}
		
		//return to cover
		if (Alive){
			GetComponent<Animation>().Play("crouch_cnt_tc");
			while(GetComponent<Animation>().IsPlaying("crouch_cnt_tc")) yield return null;
		}
		
		myPosition = "crouch";
		shooting = false;
		// FindCover leads to lookAtPlayer and then back to Shooting, so the cycle is re-aim, pause
		// 0.5 seconds, pop out, fire, return to cover.
		rocketsaiState = RocketAIState.FindCover;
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
	/// working is set before any routine starts; every routine must clear it on all paths, or the
	/// soldier stops acting.
	/// </summary>
	public virtual void Update () 
	{
		//blocks a multistart if already working
		if (!working) 
		{
			//works in an exposed operation - so if already working cannot ask a second time
			working = true;
			
			RocketAIState state = rocketsaiState;
				
			if (state == RocketAIState.FindCover)
			{
				StartCoroutine("lookAtPlayer");
			}
			
			else if (state == RocketAIState.Shooting)
			{
				StartCoroutine("stopAndPop");
			}
			
			else if (state == RocketAIState.IsDying)
			{
				StartCoroutine("isDying");
			}
			
			else if (state == RocketAIState.JustShoot)
			{
				StartCoroutine("justShoot");
			}
			
			else if (state == RocketAIState.IsDead)
			{
				isDead();
				Debug.Log ("State IsDead fired off");
			}
			
			else if (state == RocketAIState.DoNothing)
			{

			}
		}
		
	}
}
