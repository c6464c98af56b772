/*
 * Drives a motorbike enemy that stops to fire bursts at the player and takes damage. Update starts
 * the stopAndPop coroutine whenever the enemy is alive and within viewDistance of PlayerObject.
 * stopAndPop plays a shooting animation and launches shootBullet, and the shooting flag keeps only
 * one cycle running. death, called by hit boxes, subtracts damage and then plays either a hurt
 * reaction or the death sequence through isDying and isDead. canSpawn is false only while the
 * death animation plays, and Reset or resetEnemy restore the alive state.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]

public class bikeSoldier : MonoBehaviour {
	
public AudioClip[] StopSfx ; 
public AudioClip bikeSiren;
public AudioClip hurtSfx;
public bool giveUpWeapon;
public bool shootsideways; 	 
public float viewDistance = 10;
public Transform PlayerObject;
public GameObject thePlayer;
public GameObject muzzleFlash;
public GameObject explosionFlash;
public GameObject smokePosition;
	
public bool cover = true;
	
public int HP = 100;
	
private int currentPoint;
public GameObject bikeDolly;

	public bool canSpawn = true;
private bool shooting = false;
public AudioClip hitSfx;
public bool Alive = true;
public float deathOffset;
public AudioClip mgSfx;
public GameObject  bulletManager;
public Transform gunMuzzle;
	
public float shootDelay = 0.2f;
public float shotSpacing = 0.1f;
public int numberOfShots = 3;

public bool playSirenOnWake = false;
	
public int goaround = 0 ; 
	public GameObject GameDolly; 
private float vdistance;

public bool focusBypass = false; 
public virtual void  Start (){
		goaround = 0 ; 
		thePlayer = GameObject.FindWithTag("MainCamera");
		Alive = true;
		canSpawn = true;
		shooting = false;
		
}

public virtual void  setPath ( GameObject BikePath   ){

		bikeDolly = BikePath; 
}
/// <summary>
/// Waits iniDelay, then fires numberofShots shots fireDelay apart, each spawning an enemy bullet
/// aimed at thePlayer with a flash and a sound; the defaults give shots at 0.3, 0.4 and 0.5
/// seconds.
/// </summary>
public virtual  IEnumerator shootBullet (float iniDelay , float fireDelay , int numberofShots  ){
			yield return new WaitForSeconds (iniDelay);


				for (int x=0 ; x < numberofShots ; x++){
				    yield return new WaitForSeconds (fireDelay);	
        		((EnemyBullets)  bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle,thePlayer);
				((muzzleflash)  muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
				GetComponent<AudioSource>().PlayOneShot(mgSfx);
				
			}
				
}

public virtual  IEnumerator isDying (int hold  ){
		
		if(explosionFlash) ((muzzleflash)  explosionFlash.GetComponent(typeof(muzzleflash))).fireOnce();
				Alive = false;
				canSpawn = false;
				// hold is the death clip length cut to whole seconds, so a 2.7 second clip waits 2
				// seconds before isDead.
				yield return new WaitForSeconds (hold);
				isDead();

}

public virtual void  isDead (){
			Alive = false;
			canSpawn = true;
}

public virtual void  Reset (){
	if(playSirenOnWake) GetComponent<AudioSource>().PlayOneShot(bikeSiren);
		GetComponent<Animation>().Play("riding");
				
				Alive = true;
				canSpawn = true;
				smokePosition.GetComponent<Renderer>().enabled=false;
				shooting = false;
		
}
public virtual void FocusOff(){
	focusBypass = true;
}

public virtual void  lookAtPlayer (){

		
}

public virtual void  death ( int hit   ){
		
		
	

    // Random.Range with ints excludes the maximum, so this is always 1 and the clip name is
    // death01.
    int death = Random.Range (1,2);
		
		
		// Stops any running stopAndPop and shootBullet so a hit interrupts the firing burst;
		// isDying is started after this, so it keeps running.
		StopAllCoroutines(); 
		HP -= hit;
		if(HP <=0){
			if(Alive){
			Alive = false;
			
			StartCoroutine( isDying((int) GetComponent<Animation>()["death0"+death].length ));
				
				GetComponent<Animation>().Play("death0"+death);
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().PlayOneShot(hitSfx);
				GGF.TotalKills++;
				if(giveUpWeapon){
				((StopAndPopPath)GameDolly.gameObject.GetComponent(typeof(StopAndPopPath))).byPassLookAt(GameDolly,false);
				((Gun)thePlayer.gameObject.GetComponent(typeof(Gun))).SetWeapon(1);
				}
				
				if (!focusBypass) ((StopAndPopPath)GameDolly.gameObject.GetComponent(typeof(StopAndPopPath))).byPassLookAt(GameDolly,false);
				
				
			((enemyCar)  bikeDolly.GetComponent(typeof(enemyCar))).stop();
			}
		} else {
			GetComponent<Animation>().Play ("hit");
			smokePosition.GetComponent<Renderer>().enabled=true;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(hurtSfx);
		
		// Cleared so Update can start a new stopAndPop after the interrupted one.
		shooting = false;
		}
}
		


public virtual  IEnumerator stopAndPop (){
	
	if (Alive) {
		// Set before the first yield, so Update sees it on the next frame and starts no second
		// cycle.
		shooting = true; 

			yield return new WaitForSeconds (Random.Range (1,2));
	
			deathOffset = 0; 
		if(!shootsideways){
		GetComponent<Animation>().Play("shooting");
		
		
		StartCoroutine( shootBullet (shootDelay,shotSpacing,numberOfShots));		
		
		while(GetComponent<Animation>().IsPlaying("shooting")) yield return null;
		
		} else {
		if(giveUpWeapon){
		// Cycles through StopSfx: with three clips the indices go 0, 1, 2, 0.
		if(goaround>=StopSfx.Length)goaround=0;
		GetComponent<AudioSource>().PlayOneShot(StopSfx[goaround]);
		goaround++;
		}
		
		GetComponent<Animation>().Play("sideshooting");
		
		
		StartCoroutine( shootBullet (shootDelay,shotSpacing,numberOfShots));		
		
		while(GetComponent<Animation>().IsPlaying("sideshooting")) yield return null;
		}
		}
		shooting = false; 
	
		
}

public virtual void  resetEnemy ( int setPoint   ){
		HP = 100;
		GetComponent<Animation>().Play("riding");
		GetComponent<AudioSource>().PlayOneShot(bikeSiren);
				Alive = true;
				canSpawn = true;
				shooting = false;
		smokePosition.GetComponent<Renderer>().enabled=false;
}

public virtual void  Update (){
	
	if (Alive){
	vdistance = Vector3.Distance(transform.position, PlayerObject.transform.position);
	
	if(vdistance < viewDistance ){
		lookAtPlayer();
			if (!shooting)
				StartCoroutine( stopAndPop());

		}
	}
	 

	
}
}
