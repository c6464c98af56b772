/*
 * Runs a two-hit boss fight as a state machine driven from Update. Each frame that no state
 * coroutine is working, Update starts the coroutine matching gsState, and each coroutine ends by
 * picking the next gsState and clearing working. Activate begins at FlyIn. At BossHP 2 the ship
 * loops ShootGuns, and at 1 it loops ShootRockets, while CountUp periodically counts live turrets
 * to expose the glowing ball hit box. Hurt leads to IsHurt, which costs one HP and goes through
 * ChargePlayer back to FlyIn, or on to the dying and dead states that load LevelName.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class DropShipBoss : MonoBehaviour {
	public string LevelName = "Stage-02-cutscene-003";
	public GameObject GameDolly;
	public GameObject alternativeLookAtPoint;
	public GameObject laserBeam;
	public GameObject GlowingBall;
	public Transform SmokeParticles;
	public GameObject DamagePieces;
	public AudioClip ClearSfx;
	public int BossHP = 2;
	public GameObject[] Rockets;
	public GameObject[] Guns;
	public GameObject DropShipLookAt;
	public GameObject MainCamera;
	public bool HitBoxActive = false;
	public AudioClip FlyInSfx;
	public AudioClip HurtSfx;
	public AudioClip Explosion;
	public AudioClip ding;
	public int guncount = 0;
	public GameObject explodefx;
	public int rockcount = 0;
	public AudioSource shipNoise;
	public bool gunsActive = false;
	public bool rocksActive = false;
	public int sec = 1;
	public float timer = 0;
	public bool ShowSmoke = false;
	public bool Alive= false;
	public bool isHurt = false;
	public GameObject EndOfLevelSet;
	public GameObject Player;
	public GameObject movingObstacles;
	public GameObject movingGround;
	/// <summary>
	/// Update reads this only while working is false, so a new value normally takes effect once the
	/// running coroutine finishes.
	/// </summary>
	GSState gsState;
	public bool WatchDot = false;
	/// <summary>
	/// True while a state coroutine runs. Every state coroutine except isDead clears it at its end,
	/// so after isDead Update starts no further state.
	/// </summary>
	public bool working = false;
	public bool WatchShip = false;
	public void Start () {
		laserBeam.GetComponent<Renderer>().enabled = false;
		for(int i=0; i < Rockets.Length; i++){
			Rockets[i].GetComponent<Renderer>().enabled = false;
		}
		ShowSmoke = false;
		isHurt = false;
		Alive = true;
		WatchDot = false;
		WatchShip = false;
		// Counts start at the full array sizes; GunCount and RocketCount later recount only the
		// live turrets.
		guncount = Guns.Length;
		rockcount = Rockets.Length;
		Player = GameObject.FindGameObjectWithTag("Player");
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		GlowingBall.GetComponent<Renderer>().enabled = false;
		GlowingBall.GetComponent<Collider>().enabled = false;
		GetComponent<Animation>().Play("offscreen");
		// The ship waits offscreen until Activate sets FlyIn.
		gsState = GSState.DoNothing;
		working = false;		
		}
	public void Activate(){
			// Stops state and count coroutines from an earlier attempt so they cannot change
			// gsState or the counts after this reset.
			StopAllCoroutines();
			guncount = Guns.Length;
			rockcount = Rockets.Length;
			for(int i=0; i < Guns.Length; i++){					
				Guns[i].GetComponent<dropShipTurret>().Reset();							
			}
			for(int i=0; i < Rockets.Length; i++){
				// Rockets stay dead and hidden in the first phase; flyin revives them only once
				// BossHP has dropped to 1.
				Rockets[i].GetComponent<dropShipTurret>().makeDead();
				Rockets[i].GetComponent<Renderer>().enabled = false;
			}
			laserBeam.GetComponent<Renderer>().enabled = false;
			BossHP = 2;
			// Copies BossHP into the shared GGF.BossHealth; IsHurt updates it again after each
			// hit.
			GGF.BossHealth = BossHP;
			GGF.BossBattle = true;
			GlowingBall.GetComponent<Renderer>().enabled = false;
			GlowingBall.GetComponent<Collider>().enabled = false;
			
			WatchShip = true;
			WatchDot = false;
			HitBoxActive = false;
			Alive = true;
			ShowSmoke = false;
			isHurt = false;
			// The first phase counts guns only; flyin turns rocksActive on for the second phase.
			gunsActive = true;
			rocksActive = false;
			gsState = GSState.FlyIn;
			working = false;		
	}
	public void PauseBattle(){
	}
	public IEnumerator flyin(){
		GetComponent<AudioSource>().PlayOneShot(FlyInSfx);
		WatchDot = false;
		WatchShip = true;
		GetComponent<Animation>().Play("flyin");
		yield return new WaitForSeconds(GetComponent<Animation>()["flyin"].length);
		shipNoise.Play();
		// The phase is chosen by remaining HP. At 1 the rockets return and the hit box opens at
		// once; at 2 the gun loop starts.
		if(BossHP == 1){
			for(int i=0; i < Rockets.Length; i++){
				Rockets[i].GetComponent<Renderer>().enabled = true;
				Rockets[i].GetComponent<Collider>().enabled = true;
				Rockets[i].GetComponent<dropShipTurret>().Reset();
			}
			isHurt = false;
			HitBoxActive = true;
			rocksActive = true;
			gsState = GSState.ShootRockets;//shoot rockets
			working = false;
		}
		if(BossHP == 2){
			gsState = GSState.ShootGuns;//shoot gun
			working = false;
		}
	}
	/// <summary>
	/// Ignored unless a turret count or the rocket phase has opened the hit box. Clearing working
	/// lets the next Update stop the current coroutine and start IsHurt.
	/// </summary>
	public void Hurt(){
		if(HitBoxActive){
			Debug.Log("Drop Ship HiT!!!!");
			gsState = GSState.isHurt;//its hurt
			working = false;
		}
	}
	public IEnumerator IsHurt(){
		// The isHurt flag keeps a second hit from being counted until flyin or Activate clears it.
		if(!isHurt){
			HitBoxActive =false;
			isHurt = true;
			GetComponent<AudioSource>().PlayOneShot(Explosion);
			WatchDot = true;
			WatchShip = false;
			ShowSmoke = true;
			explodefx.GetComponent<ParticleEmitter>().Emit();
			// Example: the first hit takes 2 down to 1, so after ChargePlayer and FlyIn the rocket
			// phase starts. The second hit reaches 0 and calls death.
			BossHP--;
			StartCoroutine(MainCamera.GetComponent<WhiteGlow>().Fade(1f, false, false));
			GGF.BossHealth = BossHP;
			if(BossHP <= 0){
				isHurt = true;
				GlowingBall.GetComponent<Renderer>().enabled = false;
				GlowingBall.GetComponent<Collider>().enabled = false;
				death();
				working = false;
			}
			GetComponent<Animation>().Play("hit");
			yield return new WaitForSeconds(GetComponent<Animation>()["hit"].length);	
			explodefx.GetComponent<ParticleEmitter>().Emit();
			GlowingBall.GetComponent<Renderer>().enabled = false;
			GlowingBall.GetComponent<Collider>().enabled = false;		
			// After a hit, the ship charges the player before flying back in.
			gsState = GSState.ChargePlayer;//make player a target
			working = false;			
		}
	}
	public IEnumerator isDying(){
		GetComponent<AudioSource>().PlayOneShot(HurtSfx);
		WatchShip = false;
		WatchDot = true;
		GetComponent<Animation>().Play("death");
		MainCamera.GetComponent<shakeCam>().Shake(1.3f, 1f);
		explodefx.GetComponent<ParticleEmitter>().Emit();
		// These rewards apply only to a living player: a heal of 6, invincibility, starting the
		// end-of-level set and stopping the moving obstacles.
		if(GGF.PlayerAlive){
			Player.GetComponent<playerHitBox>().healMe(6);
			Player.GetComponent<playerHitBox>().InvincibleOn();
			EndOfLevelSet.GetComponent<moveSet>().Trigger();
			movingObstacles.GetComponent<moveSet>().ResetAndStop();
		}
		yield return new WaitForSeconds(GetComponent<Animation>()["death"].length);
		GetComponent<AudioSource>().PlayOneShot(Explosion);
		gsState = GSState.IsDead;
		working = false;
	}
	/// <summary>
	/// Leaves working true, so Update starts nothing else. Alive false also stops camera tracking
	/// and the turret timer before the level loads 8 seconds later.
	/// </summary>
	public IEnumerator isDead(){
		GGF.TotalKills++;
		GGF.BossBattle = false;
		explodefx.GetComponent<ParticleEmitter>().Emit();
		GetComponent<AudioSource>().PlayOneShot(ClearSfx);
		StartCoroutine(MainCamera.GetComponent<WhiteGlow>().Fade(2f, false, false));
		Alive = false;
		yield return new WaitForSeconds(8);
		Application.LoadLevel(LevelName);
	}
	public void death(){
		Debug.Log ("Drop death animation");
		// Stops every coroutine, including the turret counts, and leaves isDying for Update to
		// start.
		StopAllCoroutines();
		gsState = GSState.isDying;
		working = false;
	}
	public IEnumerator chargeplayer(){
		WatchDot = true;
		WatchShip = false;		
		GetComponent<Animation>().Play("flyout");
		yield return new WaitForSeconds(GetComponent<Animation>()["flyout"].length);
		GetComponent<Animation>().Play("charge_start");
		yield return new WaitForSeconds(GetComponent<Animation>()["charge_start"].length);
		// The laser beam is visible only for the length of the charge animation.
		laserBeam.GetComponent<Renderer>().enabled = true;
		GetComponent<Animation>().Play("charge");
		yield return new WaitForSeconds(GetComponent<Animation>()["charge"].length);
		laserBeam.GetComponent<Renderer>().enabled = false;
		gsState = GSState.FlyIn;
		working = false;
	}
	public IEnumerator shootguns(){
		GetComponent<Animation>().Play("attack_loop");
		yield return new WaitForSeconds(GetComponent<Animation>()["attack_loop"].length);
		gsState = GSState.ShootGuns;
		working = false;
	}
	public IEnumerator shootrockets(){
		GetComponent<Animation>().Play("attack_loop");
		yield return new WaitForSeconds(GetComponent<Animation>()["attack_loop"].length);
		gsState = GSState.ShootRockets;
		working = false;
	}
	public void playerIsDead(){
		// Runs every frame while Alive. Once the player is dead, it resets the moving set pieces
		// and sends the ship to DoNothing.
		if(!GGF.PlayerAlive){
			WatchShip = false;
			WatchDot = false;
			movingObstacles.GetComponent<moveSet>().ResetAndStop();
			movingGround.GetComponent<moveSet>().ResetAndStop();
			gsState = GSState.DoNothing;
			working = false;
		}
	}
	public IEnumerator donothing(){
		GetComponent<Animation>().Play("offscreen");
		yield return new WaitForSeconds(GetComponent<Animation>()["offscreen"].length);
		gsState = GSState.DoNothing;
		working = false;
	}
	/// <summary>
	/// sec starts at 1, so the first count runs after about one second. sec then resets to 0, so
	/// later counts come about every two seconds.
	/// </summary>
	public void CountUp(){
		timer += Time.deltaTime;
		
		if(timer >= 1){
			sec++;
			timer = 0;	
		}
		if(sec == 2){
			StartCoroutine(GunCount());
			StartCoroutine(RocketCount());
			sec = 0;
		}
	}
	public IEnumerator RocketCount(){
		// rockcount is zeroed and then refilled after a 0.2 s wait. Reaching 0 opens the glowing
		// ball as the hit box and turns the count off, so the ding plays once per rocket phase.
		if(rocksActive){
			rockcount = 0;
			yield return new WaitForSeconds(0.2f);
			Debug.Log("Counting Rockets");
			for(int i=0; i < Rockets.Length; i++){
				if(Rockets[i].GetComponent<dropShipTurret>().isAlive()){
					rockcount++;
				}
			}
			if(rockcount == 0){
				GlowingBall.GetComponent<Collider>().enabled = true;
				GetComponent<AudioSource>().PlayOneShot(ding);
				HitBoxActive = true;
				GlowingBall.GetComponent<Renderer>().enabled = true;
				rocksActive = false;
			}	
		}
	}
	public IEnumerator GunCount(){
		// Works the same way as RocketCount but with a 0.1 s wait. Only Activate sets gunsActive,
		// so the gun check can open the hit box once per fight.
		if(gunsActive){
			guncount= 0;
			yield return new WaitForSeconds(0.1f);
			Debug.Log("Counting Guns");
			for(int i=0; i < Guns.Length; i++){
				if(Guns[i].GetComponent<dropShipTurret>().isAlive()){
					guncount++;
				}
			}
			Debug.Log("gun Count : " + guncount);
			if(guncount == 0){
				GlowingBall.GetComponent<Collider>().enabled = true;
				GetComponent<AudioSource>().PlayOneShot(ding);
				HitBoxActive = true;
				GlowingBall.GetComponent<Renderer>().enabled = true;
				gunsActive = false;
			}
		}
	}
	public void Update(){
		if(Alive){
			playerIsDead();
			CountUp();
			// The coroutines set these flags exclusively; if both were set, WatchDot would win
			// because its LookAt runs last.
			if(WatchShip){
				MainCamera.transform.LookAt(DropShipLookAt.transform.position);
			}
			if(WatchDot){
				MainCamera.transform.LookAt(alternativeLookAtPoint.transform.position);
			}
			if(ShowSmoke){
				// After a hit, the smoke follows the glowing ball.
				SmokeParticles.position = GlowingBall.transform.position;
			}
		}
		
		if(!working){
			working = true;
			if(gsState == GSState.FlyIn){
				StartCoroutine("flyin");	
			}
			else if(gsState == GSState.ShootGuns){
				StartCoroutine("shootguns");
			}
			else if(gsState == GSState.ShootRockets){
				StartCoroutine("shootrockets");
			}
			else if(gsState == GSState.ChargePlayer){
				StartCoroutine("chargeplayer");
			}
			else if(gsState == GSState.FlyOut){
				StartCoroutine("flyout");
			}
			else if(gsState == GSState.isDying){
				StartCoroutine("isDying");
			}
			else if(gsState == GSState.isHurt){
				// Kills the running state coroutine so it cannot overwrite gsState after IsHurt
				// starts.
				StopAllCoroutines();
				StartCoroutine("IsHurt");
			}
			else if(gsState == GSState.Death){
			}
			else if(gsState == GSState.IsDead){
				StartCoroutine(isDead());
			}
			else if(gsState == GSState.DoNothing){
				StartCoroutine("donothing");
			}
		}
	}
}
