/*
 * Runs a boss enemy as a state machine driven once per frame. Update starts the routine for the
 * current XIState only while the working flag is clear, and each routine clears the flag when it
 * finishes, so one action runs at a time. From MakeDecision the boss steps through DecisionTree
 * codes to peek, fire a gun or rocket volley, drive between two waypoints, or release the bee
 * objects in ObjectsToSpew. Hits count only while it is vulnerable during a peek; they pass
 * through death, ishurt and, once HP runs out, explode, isDying and isDead, which ends the boss
 * battle. Start and ActiveOnTrigger arm the boss, and CantMove selects a dormant variant that
 * waits for ActiveOnTrigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class XtermaAI : MonoBehaviour {
	
	public GameObject bulletMuzzle;
	
	//Audio clips
	public AudioClip[] hurtSfx;
	public AudioClip quickTurn;
	public AudioClip rocketSfx;
	public AudioClip mgSfx;
	public AudioClip DeathSfx;
	public AudioClip deploySfx;
	
	public GameObject Gib;
	
	/// <summary>
	/// Movement speed in units per second, used by the Lerp steps in driveAttack, firstCover and
	/// moveTo.
	/// </summary>
	public int mySpeed = 7;
	
	/// <summary>
	/// Entries 0 and 1 are the two ends the boss drives between; makeDecision swaps TargetWaypoint
	/// from one to the other.
	/// </summary>
	public Transform[] DrivePoints;
	public Transform TargetWaypoint;
	private Transform oldWayPoint;
	
	public bool Alive;
	public bool canSpawn;
	
	public Transform SpawnPoint;
	
	public Transform WalkToPoint;
	
	public GameObject bulletManager; //bulletmanager which instantiates player bullets
	public GameObject rocketManager;
	
	public Transform gunMuzzle; //position of viper gun from where bullets will be spawned
	public Transform rocketMuzzle;
	
	private XIState xsiState;
	private int oldCover;
	
    public string ani; //name of default animation for enemy
	
	private Vector3 spawnPos; //spawn position of enemy
	public float deathOffset; //dependent on height of enemy and determiens the position where it will lie after death
	
	public int currentPoint;
	
	public GameObject MyTarget; //normally the camera, used to orientate the enemy towards its target.
	public GameObject MainCamera;
	
	//some variables to store decisions made by the watchdog
	public int[] DecisionTree;
	private int decisionIndex = 0;
	private int decision;
	
	public bool vulnerable = false; //this determines when to activate peek animation and hit sensor
	
	public GameObject[] ObjectsToSpew;
	public GameObject Mouth;
	
	public bool driveshoot = false;
	
	private bool first = true;
	
	/// <summary>
	/// Bounds in seconds of the random pause before stopAndPop fires.
	/// </summary>
	public float minWait = 0.1f;
	public float maxWait = 1.2f;
	
	private int deathType = 2;
	
	public bool isHurt = false;
	
	/// <summary>
	/// Copied into GGF.BossHealth in Start. With the default 4, and HP 200 losing 50 per hit, both
	/// run out on the fourth hit.
	/// </summary>
	public int BossHealth = 4;
	
	//HP properties stolen code
	public int myHP = 200;
	/// <summary>
	/// myHP is the full value that ActiveOnTrigger restores; HP is the live value that ishurt
	/// reduces.
	/// </summary>
	public int HP = 200;
	
	public GameObject soldiermodel; //child soldier model used in the position functions i wrote
	
	public AudioClip[] deathSfx;
	
	private Vector3 forwardpos;
	public AudioClip splatSfx;
	public int PlayerPath = 4;
	public AudioClip clearSfx;
	private GameObject Dolly;
	/// <summary>
	/// When set, Start leaves the boss dormant in DoNothing until ActiveOnTrigger, and isDead hands
	/// control back to the dolly path instead of loading the recap level.
	/// </summary>
	public bool CantMove;
	/// <summary>
	/// Busy flag for the Update dispatcher: set when a state routine starts and cleared at its end,
	/// so a new routine starts only after the previous one is done.
	/// </summary>
	public bool working;
	/// <summary>
	/// While set, Update turns the camera (MyTarget) toward LookAtPoint every frame.
	/// </summary>
	public bool WatchShip;
	public Transform LookAtPoint;
	
	public virtual bool isAlive(){
		return Alive;
	}
	
	public virtual bool canISpawn(){
		return canSpawn;
	}

	public virtual IEnumerator makeDecision () {
		
		yield return new WaitForSeconds(0.7f);
		
		
		decisionIndex++;
		// The index is incremented before the read, so the first pick is DecisionTree[1]. With
		// three entries the picks go 1, 2, 0, 1, and so on.
		if(decisionIndex>=DecisionTree.Length) decisionIndex = 0;
		decision = DecisionTree[decisionIndex];
		
		
		lookAtPlayer();
		// Set before the branches so that a code matching none of them leaves the boss in
		// MakeDecision, and Update runs this routine again.
		xsiState = XIState.MakeDecision;
		
		if(decision == 3){
			//XTErma makes decision to drive, but first we need to animate the transition
			driveshoot = true;
			
			// If TargetWaypoint is neither drive point, it is left unchanged.
			if(TargetWaypoint == DrivePoints[0])
				TargetWaypoint = DrivePoints[1];
			else if(TargetWaypoint == DrivePoints[1])
				TargetWaypoint = DrivePoints[0];
				
			// The state is still MakeDecision while the transition plays, but working stays set,
			// so Update starts nothing else meanwhile.
			GetComponent<Animation>().Play("crouch_to_drive");
			while (GetComponent<Animation>().IsPlaying("crouch_to_drive"))
				yield return null;
			xsiState = XIState.DriveAttack;
		}
		if(decision==2)
			xsiState = XIState.StopAttack;
		if(decision==1)
			xsiState = XIState.Peek;
		if(decision == 4)
			xsiState = XIState.Deploy;
		working = false;
	}
	
	/// <summary>
	/// Moves one step per dispatch. The state stays DriveAttack until arrival, so Update calls this
	/// again on each frame where the flag is clear.
	/// </summary>
	public virtual IEnumerator driveAttack(){
		GetComponent<Animation>().Play("drive");
		
		float vdistance = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		if(vdistance <= 0.1f){
			GetComponent<Animation>().Play("drive_to_crouch");
			while (GetComponent<Animation>().IsPlaying("drive_to_crouch"))
				yield return null;
			GetComponent<AudioSource>().PlayOneShot(quickTurn);
			xsiState = XIState.MakeDecision;
		}
		else{
			// The Lerp fraction deltaTime*mySpeed/distance moves the boss mySpeed units per
			// second. For example, distance 14, speed 7 and deltaTime 0.02 give t = 0.01 and a
			// 0.14-unit step; once t exceeds 1, Lerp clamps and lands on the waypoint.
			transform.position = Vector3.Lerp (transform.position, TargetWaypoint.position, Time.deltaTime*mySpeed/vdistance);	
		}
		working = false;
	}

	public virtual IEnumerator stopAttack () {
		// Integer Random.Range excludes the upper bound, so dec is 1 (gun) or 2 (rocket) with
		// equal odds.
		int dec = Random.Range(1,3);
		if(dec==1)
		{
			yield return new WaitForSeconds(0.7f);
			GetComponent<Animation>().Play("shoot_gun");
			//fire gun
			StartCoroutine(shootBullet(0.1f,0.1f,12));
			while (GetComponent<Animation>().IsPlaying("shoot_gun")) //play shooting animation
				yield return null;
			
		}
		if(dec==2)
		{
			yield return new WaitForSeconds(0.4f);
			GetComponent<Animation>().Play("shoot_rocket");
			//fire rocket
			StartCoroutine(shootRocket(0.3f,0.4f,2));
			while (GetComponent<Animation>().IsPlaying("shoot_rocket")) 
				yield return null;
		}
		xsiState = XIState.MakeDecision;
		
		working = false;
    }
	
	public virtual IEnumerator deploy () {
		yield return new WaitForSeconds(0.4f);
		GetComponent<Animation>().Play("deploy");
		// Runs in parallel, so deploy ends with its animation even if bees are still being
		// released.
		StartCoroutine(SpitNymphs());
		GetComponent<AudioSource>().PlayOneShot(deploySfx);
		while (GetComponent<Animation>().IsPlaying("deploy")) 
			yield return null;
		xsiState = XIState.MakeDecision;
		
		working = false;
	}
	
	/// <summary>
	/// Releases each bee whose canISpawn matches y from the Mouth, 0.2 s apart, after an initial
	/// 0.2 s wait.
	/// </summary>
	public virtual IEnumerator SpitNymphs () {
		bool y = true;
		yield return new WaitForSeconds(0.2f);
		
		for(int i=0;i < ObjectsToSpew.Length;i++)
		{
			yield return new WaitForSeconds(0.2f);
			// Random value between 0 and 1, subtracted from the Mouth's z in the final placement
			// below.
			float randy = Random.Range( 0, 1.0f );
			
			//check to see if bee is free
			if((ObjectsToSpew[i].GetComponent(typeof(xBEEAI))as xBEEAI).canISpawn() == y)
			{
				(ObjectsToSpew[i].GetComponent(typeof(xBEEAI))as xBEEAI).SpitMe();
				// The kinematic toggle around these resets clears any leftover motion before the
				// bee is moved to the Mouth. Physics is switched back on before the force is
				// applied.
				ObjectsToSpew[i].GetComponent<Rigidbody>().isKinematic = false;
				ObjectsToSpew[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				ObjectsToSpew[i].transform.rotation = Quaternion.identity;
				ObjectsToSpew[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
				ObjectsToSpew[i].GetComponent<Rigidbody>().isKinematic = true;
				ObjectsToSpew[i].transform.position = Mouth.transform.position;
				ObjectsToSpew[i].GetComponent<Rigidbody>().WakeUp();
				ObjectsToSpew[i].GetComponent<Rigidbody>().isKinematic = false;
				ObjectsToSpew[i].transform.position = new Vector3(Mouth.gameObject.transform.position.x, Mouth.gameObject.transform.position.y, Mouth.gameObject.transform.position.z - randy);
				// Force 1, radius 23 and upward modifier 150, centred on the bee's own position.
				ObjectsToSpew[i].GetComponent<Rigidbody>().AddExplosionForce( 1, ObjectsToSpew[i].transform.position, 23 , 150 ); //the 23 is the radius
			}
			
		}
		
	}

	public virtual IEnumerator peek () {
		//peek playong walk in this transition
		yield return new WaitForSeconds(0.7f);
		vulnerable = true; //can shoot while peeking
		GetComponent<Animation>().Play("peek");
		while (GetComponent<Animation>().IsPlaying("peek")) 
			yield return null;
		// Cleared after the animation ends. If a hit lands first, Update's IsHurt case stops this
		// coroutine and ishurt clears the flag instead.
		vulnerable = false;
		xsiState = XIState.MakeDecision;
		working = false;
	}
	
	public virtual void Driveshoot(){
		
		if(driveshoot){
			
			driveshoot = false;
		}
		
	}
	
	/// <summary>
	/// Walks to WalkToPoint one step per dispatch, using the same stepping as driveAttack, then
	/// crouches and starts making decisions.
	/// </summary>
	public virtual IEnumerator firstCover () {
		
		GetComponent<Animation>().Play("walk");
		
		float vdistance = Vector3.Distance(transform.position, WalkToPoint.transform.position);
		if(vdistance <= 0.1f){
			//reached the position, crouch down
			GetComponent<Animation>().Play("crouchdown");
			while (GetComponent<Animation>().IsPlaying("crouchdown"))
				yield return null;
			xsiState = XIState.MakeDecision;
			
		}
		else{
			transform.position = Vector3.Lerp (transform.position, WalkToPoint.position, Time.deltaTime*mySpeed/vdistance);	
		}
		working = false;
		
	} //end firstCover
	
	/// <summary>
	/// Uses the same per-dispatch stepping toward TargetWaypoint, but plays no animation.
	/// </summary>
	public virtual void moveTo () {
		
		float vdistance = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		if(vdistance <= 0.1f){
			//decide next action only here
			xsiState = XIState.MakeDecision;
			
		}
		else{
			transform.position = Vector3.Lerp (transform.position, TargetWaypoint.position, Time.deltaTime*mySpeed/vdistance);	
		}
		
		working = false;
	} //end moveTo
	
	public virtual IEnumerator stopAndPop () {
		
		// The pause is skipped when not alive. The state returns to MakeDecision only if the boss
		// is still alive after the five-shot burst.
		float waitforit = Random.Range(minWait, maxWait);
		
		if(Alive)
			yield return new WaitForSeconds(waitforit);
		
		GetComponent<Animation>().Play("shoot_gun");
		StartCoroutine(shootBullet(0.1f,0.2f,5));
		while (GetComponent<Animation>().IsPlaying("shoot_gun")) //play shooting animation
			yield return null;
		
		//if still alive, do your thang
		if(Alive)
			xsiState = XIState.MakeDecision;	
		
		working = false;
	} //gunShoot on spot
	
	/// <summary>
	/// Fires nothing when Alive is false; otherwise it waits iniDelay, then fireDelay before each
	/// shot.
	/// </summary>
	public virtual IEnumerator shootBullet (float iniDelay, float fireDelay, int numberofShots) {
		Debug.Log("shooting");
		
		if(Alive){
			yield return new WaitForSeconds(iniDelay);
			for(int x=0;x < numberofShots; x++) {
				Debug.Log("Shooting Bullet "+x);
				yield return new WaitForSeconds(fireDelay);
				(bulletManager.GetComponent(typeof(EnemyBullets))as EnemyBullets).shoot(gunMuzzle,MyTarget);
				(bulletMuzzle.GetComponent(typeof(muzzleflash))as muzzleflash).fireOnce();
				GetComponent<AudioSource>().PlayOneShot(mgSfx);
			}
		}
	}

	/// <summary>
	/// Unlike shootBullet, this fires regardless of Alive.
	/// </summary>
	public virtual IEnumerator shootRocket (float iniDelay, float fireDelay, int numberofShots) {
		Debug.Log("shooting rocket");
		
		yield return new WaitForSeconds(iniDelay);
		for(int x=0;x < numberofShots; x++) {
			Debug.Log("Shooting Rocket "+x);
			yield return new WaitForSeconds(fireDelay);
			(rocketManager.GetComponent(typeof(EnemyBullets))as EnemyBullets).shoot(rocketMuzzle,MyTarget);
			(rocketMuzzle.GetComponent(typeof(muzzleflash))as muzzleflash).fireOnce();
			GetComponent<AudioSource>().PlayOneShot(rocketSfx);
		}
	}
	
	public virtual void lookAtPlayer () {
		//rotate towards player
			Vector3 direction = MyTarget.transform.position - transform.position;
			// Zeroing y limits the turn to yaw, so the boss stays upright while it faces MyTarget.
			direction.y = 0;
			Quaternion toRotation = Quaternion.LookRotation(direction);
			transform.rotation = toRotation;
	}
	
	/// <summary>
	/// Records a hit only while vulnerable and not already hurt. Clearing working lets the next
	/// Update dispatch IsHurt at once, and that case stops all running coroutines before ishurt
	/// starts.
	/// </summary>
	public virtual void death (int type) {
		
		if(vulnerable){ //if hit while vulnerable
			
			if(!isHurt){
				deathType = type;
				isHurt = true;
				xsiState = XIState.IsHurt;
				working = false;
			}
			
		}
	}
	
	
	//all soldiers will need this
	public virtual IEnumerator ishurt () {
		
		Debug.Log("Xterma! HIT!");
		
		// Each hit costs 50 HP, so from 200 the fourth hit reaches 0 and triggers explode.
		HP-=50;
		GGF.BossHealth--;
		
		if (HP <= 0){
			GGF.TotalKills++;
			explode();
			yield break;
		}
		else{
			int rnd = Random.Range(0, hurtSfx.Length);
			GetComponent<AudioSource>().PlayOneShot(hurtSfx[rnd]);
			
			// Moves the root's x and z to the soldier model's world position, keeping y, before
			// the hit animation plays.
			Vector3 pos = transform.position;
			pos.x = soldiermodel.transform.position.x;
			transform.position = pos;
			pos = transform.position;
			pos.z = soldiermodel.transform.position.z;
			transform.position = pos;
			GetComponent<Animation>().Play("hit");
			while (GetComponent<Animation>().IsPlaying("hit"))
				yield return null;
			vulnerable = false; isHurt = false;
			xsiState = XIState.MakeDecision;
			
			working = false;
			
		}
		
	}
	
	/// <summary>
	/// Returns true when Physics.Linecast finds a collider between a point 0.5 above the boss and
	/// MyTarget.
	/// </summary>
	public virtual bool shootRay() {
		forwardpos = MyTarget.transform.position;
		Debug.DrawLine(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z), forwardpos,Color.red);
		if(!Physics.Linecast(new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),forwardpos))
		{
			Debug.Log("I'm hitting something in front of me");
			return false;
		}
		else
			return true;
	}
	
	public virtual void explode () {
		
		// This also stops ishurt, which called explode and breaks off right after it.
		StopAllCoroutines();
		
		if(Alive){
			//gibbing functionality included here
			Gib.transform.position = transform.position;
			(Gib.gameObject.GetComponent(typeof(Gibs))as Gibs).splat();	
		}
		//gibbing over, time to chillout
		Alive = false;
		
		// spawnPos is the scene position saved in Start before the boss moved to SpawnPoint.
		transform.position = spawnPos;
		xsiState = XIState.IsDying;
		
		working = false;
	} //end explode
	
	/// <summary>
	/// Update calls this directly rather than as a coroutine; it snaps x and z to the soldier model
	/// and moves on to IsDead.
	/// </summary>
	public virtual void isDying () {
		Vector3 pos = transform.position;
		pos.x = soldiermodel.transform.position.x;
		transform.position = pos;
		pos = transform.position;
		pos.z = soldiermodel.transform.position.z;
		transform.position = pos;
		xsiState = XIState.IsDead;
		
		working = false;
	}
	
	/// <summary>
	/// Never clears working, so Update dispatches nothing further until reStart or ActiveOnTrigger
	/// clears it.
	/// </summary>
	public virtual IEnumerator isDead () {
		
		if(!CantMove){
			// Explodes every bee that is still alive before the stage ends.
			for(int i=0;i < ObjectsToSpew.Length;i++)
			{
				if((ObjectsToSpew[i].GetComponent(typeof(xBEEAI))as xBEEAI).isAlive())
					(ObjectsToSpew[i].GetComponent(typeof(xBEEAI))as xBEEAI).explode();
			}
			
			transform.position = spawnPos;
			//only sets Boss Battle to false. This can be respawned anytime
			GGF.BossBattle = false;
			
			Debug.Log("Xterma Dead");
			yield return new WaitForSeconds(1); //allow all bees to be dead
			GetComponent<AudioSource>().PlayOneShot(clearSfx);
			yield return new WaitForSeconds(1.5f);
			(MyTarget.gameObject.GetComponent(typeof(CameraFader))as CameraFader).FadeOut();
			yield return new WaitForSeconds(2);
			Application.LoadLevel("stage_recap");
			WatchShip = false;
		}
		else{
			transform.position = spawnPos;
			//only sets Boss Battle to false. This can be respawned anytime
			GGF.BossBattle = false;
			
			(Dolly.GetComponent(typeof(StopAndPopPath))as StopAndPopPath).byPassLookAt(gameObject,false);
			WatchShip = false;
			yield return new WaitForSeconds(2); //allow all bees to be dead
		}
		
		if(!canSpawn)
			canSpawn = true;
	
	} //end isDead
	
	/// <summary>
	/// Runs as a coroutine so the movable variant can wait 1 s before triggering the dolly path and
	/// entering FindCover.
	/// </summary>
	public virtual IEnumerator Start () {
		
		//Backup the spawn position
		spawnPos = transform.position;
		//spawn somewhere else. Start next frame and here.
		transform.position = SpawnPoint.position;
		
		//Locate the dollytrack
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
		//Locate the MainCamera
		MyTarget = GameObject.FindWithTag("MainCamera");
		// The movable variant arms the fight straight away; the dormant one stays idle until
		// ActiveOnTrigger.
		if(!CantMove){
			GGF.BossBattle = true;
			Alive = true;
			GGF.BossHealth = BossHealth;
			canSpawn = true;
			WatchShip = true; //this allows the enemy to look at shipAi
			TargetWaypoint = DrivePoints[0];
			yield return new WaitForSeconds(1);
			(Dolly.GetComponent(typeof(StopAndPopPath))as StopAndPopPath).triggerNext();
			xsiState = XIState.FindCover;
		}
		else{
			Alive = false;
			xsiState = XIState.DoNothing;
			
		}
		
	} //end start
	
	/// <summary>
	/// Returns to idle and clears working, which lets Update resume dispatching after isDead.
	/// </summary>
	public virtual void reStart () {
		Alive = false;
		canSpawn = true;		
		xsiState = XIState.DoNothing;
		working = false;
	}
	
	/// <summary>
	/// Re-arms the boss with full HP and clears the hurt flags. Clearing working makes the next
	/// Update start makeDecision.
	/// </summary>
	public virtual void ActiveOnTrigger () {
		WatchShip = true;
		Alive = true;
		HP = myHP; isHurt = false; vulnerable = false;
		GGF.BossBattle = true;
		if(CantMove)
			(Dolly.GetComponent(typeof(StopAndPopPath))as StopAndPopPath).byPassLookAt(gameObject,true);
		xsiState = XIState.MakeDecision;
		working = false;
	}
	
	public virtual void Update () {
		
		if(WatchShip)
			MyTarget.transform.LookAt(LookAtPoint.position);
		//watch the player while you're not driving
		if(Alive && decision!=3)	
			lookAtPlayer();
		
		// Routines that never yield finish inside StartCoroutine, so the moving states advance one
		// step per frame.
		if( ! working)
		{
			working = true;
			switch(xsiState)
			{
				case XIState.FindCover:
				StartCoroutine("firstCover");
				break;
				case XIState.Shooting:
				StartCoroutine("stopAndPop");
				break;
				case XIState.MoveTo:
				StartCoroutine("moveTo");
				break;
				case XIState.IsHurt:
				StopAllCoroutines();
				StartCoroutine("ishurt");
				break;
				case XIState.IsDying:
				isDying();
				break;
				case XIState.MakeDecision:
				StartCoroutine("makeDecision");
				break;
				case XIState.Deploy:
				StartCoroutine("deploy");
				break;
				case XIState.Peek:
				StartCoroutine("peek");
				break;
				case XIState.DriveAttack:
				StartCoroutine("driveAttack");
				StartCoroutine("Driveshoot");
				break;
				case XIState.StopAttack:
				StartCoroutine("stopAttack");
				break;
				case XIState.MoveSpawn:
				StartCoroutine("movespawn");
				break;
				case XIState.IsDead:
				// Started from the iterator itself rather than by name, and it leaves working set.
				StartCoroutine(isDead());
				Debug.Log("State IsDead fired off");
				break;
				case XIState.DoNothing:
				//Do nothing. Awaiting state change.
				break;
			}
		}
	}
	
	public virtual void Main() 
	{
		//has to remain empty
	}
}
