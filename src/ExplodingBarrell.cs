using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ExplodingBarrell : MonoBehaviour {
	
	public bool DoNotShakePlayer;
	public int HP = 100;
	public bool resetting;
	public BoxCollider DeathCollider;
	public GameObject VentingSteam;
	public AudioClip hitSfx;
	public GameObject ExplodedBarrel;
	public GameObject Barrell;
	public GameObject ExplosionParticle;
	public AudioClip ExplosionSFX;
	//amount of points each hit takes
	public int bulletDamage = 35;
	//was the barrel damaged by the player?
	public bool alive = true;
	//the empty game object that will have physics and an explosion forwarded onto it to blow up the actual barrell for exploding without ruining or having to pre-animate anything
	public GameObject Exploder;
	public GameObject redLight;
	public GameObject Fire;
	public GameObject GameCamera;
	public BoxCollider boxCollider;
	public GameObject optionalSecondRemove;
	 
	
	public bool pathTrigger;
	public int NextCheckPoint;
	public GameObject PlayerStopScript;
	public bool DontBlowCollider;
	public virtual void Awake () {	
		gameObject.name = "eb";
		Exploder.name = "eb";
		//why name the explode this way?
		//because the player script will check if the can can shoot objects using a single line if gameObject.tag = "EXPLODER";
	}
	
	public virtual void Start () {
		//if the model is already broken, don't show it
		ExplodedBarrel.active = false;
		
		//if the fire already exists, don't show it yet.
		Fire .GetComponent<Renderer>().enabled = false;
		
		if (VentingSteam != null) VentingSteam.GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void Update () {
		// Starts the reset coroutine once per death; resetting stays true afterwards.
		if (!(alive) && !(resetting)) {
			StartCoroutine(resetBarrel());
			resetting = true;
		}
	}
	
	//waits a bit, then puts the barrel back up / resets it
	public virtual IEnumerator resetBarrel () {
		// After 1.5 s, hides the fire and shrinks the collider from the 9x6x9 blast size to 0.1,
		// so it no longer reaches nearby objects.
		yield return new WaitForSeconds(1.5f);
		Fire.GetComponent<Renderer>().enabled = false;
		boxCollider.size = new Vector3(0.1f, 0.1f, 0.1f);
	}
	
	//when an object hots the barrel
	public virtual void hurtMe () {
		//if the barrel is not dead and if it's hurt
		if (alive){
		
			//if the barrel isn't dead yet, keep it at 0 at the lowest
			if (HP > 0) {
				GetComponent<AudioSource>().PlayOneShot(hitSfx);
				// With HP 100 and bulletDamage 35 the values go 65, 30, then -5, so the third hit
				// explodes within the same call.
				HP = HP - bulletDamage;
				if (VentingSteam != null) VentingSteam.GetComponent<Renderer>().enabled = true;
			}	
			//if it's dead, throw a few empty objects with massive force (empty so barrells don't launch into eachother and into the air)
			if (HP <= 0) {
				Explode();
			}
		}
	}
	
	/// <summary>
	/// Does not check alive, so every call replays the effects.
	/// </summary>
	public virtual void Explode () {
		
		//Explode the barrel
		
		if(DeathCollider != null) DeathCollider.enabled = false;
		//tell the script the barrell is blown up
		alive = false;
		//set the material to single broken barrel
		if(optionalSecondRemove != null) optionalSecondRemove.GetComponent<Renderer>().enabled = false;
		//turn off alarms
		if (VentingSteam != null) VentingSteam.GetComponent<Renderer>().enabled = false;
		//turn off red light
		Fire.GetComponent<Renderer>().enabled = true;
		redLight.GetComponent<Renderer>().enabled = false;
		
		if (!DontBlowCollider) {
			//rename this object so the player can kill it with 1 single shot
			//NOTE CAN BE ADJUSTED AND MORE CHECKS CAN BE ADDED IF NEEDED
			gameObject.name = "EXPLODER";
			// The enlarged collider reaches neighbouring barrels; DontBlowCollider keeps the
			// normal size.
			boxCollider.size = new Vector3(9,6,9);
		}
		
		//if the particle effect object exists (explosion dust and particles), activate it.
		if (ExplosionParticle != null) ExplosionParticle.GetComponent<ParticleEmitter>().Emit();
		//turn off the model, replacce it with the broken one
		Barrell.GetComponent<Renderer>().enabled = false;
		ExplodedBarrel.active = true;
		
		//blowup!!!
		Exploder.GetComponent<Rigidbody>().AddForce(new Vector3(0.1f, 0, 0.1f));
		
		
		Exploder.name = "EXPLODER";
		Exploder.GetComponent<Rigidbody>().AddForce(new Vector3(0.1f, 0, 0.1f));
		Exploder.GetComponent<Rigidbody>().AddForce(new Vector3(0.1f, 0, 0.1f));
		
		//shake the camera
		if (GameCamera != null && !DoNotShakePlayer) ((shakeCam)GameCamera.GetComponent(typeof(shakeCam))).Shake(1.5f, 0.2f);
		
		//set the name back to eb so the effect can be reset on demand.
		gameObject.name = "eb";
		// Both names return to eb before Explode returns, so only code run during this call sees
		// EXPLODER.
		Exploder.name = "eb";
		
		GetComponent<AudioSource>().PlayOneShot(ExplosionSFX);
		
		// Advances the StopAndPopPath on PlayerStopScript and moves the checkpoint to
		// NextCheckPoint.
		if(pathTrigger){
			((StopAndPopPath)PlayerStopScript.GetComponent(typeof(StopAndPopPath))).triggerNext();
			 GGF.CheckPoint = NextCheckPoint;
		
		}
	}
	
	//when an object collides with this object
	public virtual void OnCollisionEnter (Collision theCollision) {
		// Objects tagged EXPLODER also hurt the barrel; this check uses the tag, not the name.
		if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "EXPLODER") {
			hurtMe();
		}
	}

	public virtual void Main () {
	}
}
