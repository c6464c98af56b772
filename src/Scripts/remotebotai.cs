/*
 * Drives a flying bot as a state machine. Update starts the handler for remoteState only while
 * working is false, and each handler clears working when it finishes so the next state can be
 * dispatched. reSpawn starts the cycle at FindCover. firstCover picks a random child waypoint and
 * moves to MoveTo, moveTo glides there until InCover, goToCover faces the camera and switches to
 * Shooting, and stopAndPop fires repeated bursts. death routes hits through IsHurt or explode into
 * IsDying and IsDead, which parks the bot at its start position with canSpawn set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class remotebotai : MonoBehaviour {
	public GameObject shadow;
	public AudioClip mgSfx;
	public AudioClip hitSfx1;
	public AudioClip hitSfx2;
	public AudioClip hitSfx3;
	public AudioClip fallSfx;
	public GameObject Gib;
	public int mySpeed = 15;
	/// <summary>
	/// Stored from reSpawn; none of the methods here read it again.
	/// </summary>
	private int CoverType;
	private int RunorStrafe;
	private Transform TargetWaypoint;
	private Transform oldWayPoint;
	private Transform wayPointGroup;
	/// <summary>
	/// Filled with wayPointGroup's children in hierarchy order so a random index can select one.
	/// </summary>
	private GameObject[] dynamicPoints;
	public bool   Alive = false;
	public bool   canSpawn = false;
	private Transform SpawnPoint;
	public GameObject bulletManager;
	public Transform gunMuzzle;
	public GameObject muzzleFlash;
	public int HP = 100;
    private RemoteAIState remoteState;
	/// <summary>
	/// Index of the last chosen waypoint, which newCover compares against to detect a repeated
	/// pick.
	/// </summary>
	private int oldCover = 0;
	private string waypointName;
	private string myPosition;
	public string ani;
	private Vector3 spawnPos;
	public float deathOffset;
	public bool isHurt = false;
	public GameObject spark;
	public GameObject exploded;
	public GameObject playerBox;
	/// <summary>
	/// Gate for Update: true while a state handler is running, cleared by the handler when it ends.
	/// </summary>
	public bool working = false;

    public void reSpawn(GameObject dynWaypoint, Transform spawnPoint, int runorStrafe, int coverType)
    {
        // Sets canSpawn false so canISpawn reports the bot as taken until isDead or reStart frees
        // it again.
        Alive = true;
        canSpawn = false;
		myPosition = "stand";
		CoverType = coverType;
		RunorStrafe = runorStrafe;
        wayPointGroup = dynWaypoint.transform;
        SpawnPoint = spawnPoint;
		HP = 100;
        GetComponent<Animation>().Play("cnt_ic");
		transform.position = SpawnPoint.transform.position;
        // FindCover makes the next Update run firstCover using the waypoint group passed in here.
        remoteState = RemoteAIState.FindCover;
        working = false;
		if (shadow) shadow.GetComponent<Renderer>().enabled = true;
    }

    public bool isAlive()
    {
        return Alive;
    }

    public bool canISpawn()
    {
        return canSpawn;
    }

	public void firstCover()
	{
		//get my RND waypoint
		int goToWp  = Random.Range(0,(wayPointGroup.GetChildCount()));
		oldCover = goToWp;
		dynamicPoints = new GameObject[wayPointGroup.GetChildCount()];
		var wcnt = 0;
		foreach (Transform child in wayPointGroup)
		{
			// The guard keeps wcnt inside the array sized from the same child count.
			if (wcnt < wayPointGroup.GetChildCount()) {
				dynamicPoints[wcnt] = child.gameObject;
				wcnt++;
			}
		}
		waypointName = dynamicPoints[goToWp].gameObject.name;
		TargetWaypoint = dynamicPoints[goToWp].transform;
	    Vector3 direction = TargetWaypoint.transform.position - transform.position;
		Quaternion rot = Quaternion.LookRotation(TargetWaypoint.transform.position - transform.position);
		transform.rotation = rot;
		GetComponent<Animation>().Play("flying");
        remoteState = RemoteAIState.MoveTo;
        working = false;
	}

	/// <summary>
	/// Picks a new random waypoint and 0 or 1 for RunorStrafe. If the pick matches oldCover it goes
	/// to InCover; otherwise it heads for the new point, first playing the leave-cover animation if
	/// crouched. Both RunorStrafe branches end in MoveTo.
	/// </summary>
	public IEnumerator newCover()
	{
		int goToWp  = Random.Range(0,(wayPointGroup.GetChildCount()));
		RunorStrafe  = Random.Range(0, 2);
		dynamicPoints = new GameObject[wayPointGroup.GetChildCount()];
		var wcnt = 0;
		foreach (Transform child in wayPointGroup)
		{
			if (wcnt < wayPointGroup.GetChildCount()) {
				dynamicPoints[wcnt] = child.gameObject;
			}
			if (oldCover != goToWp) {
				waypointName = dynamicPoints[goToWp].gameObject.name;
				TargetWaypoint = dynamicPoints[goToWp].transform;
				if (myPosition == "crouch") {
					if (Alive) {
						GetComponent<Animation>().Play("cnt_oc");
						yield return new WaitForSeconds(GetComponent<Animation>()["cnt_oc"].length);
					}
					myPosition = "stand";
					oldCover = goToWp;
				}
		        Vector3 direction = TargetWaypoint.transform.position - transform.position;
			    Quaternion rot = Quaternion.LookRotation(TargetWaypoint.transform.position - transform.position);
			    transform.rotation = rot;
				lookAtPlayer();
				if (RunorStrafe == 1) {
					lookAtPlayer();
					GetComponent<Animation>().Play("flying");
                    remoteState = RemoteAIState.MoveTo;
                    working = false;
				} else {
					GetComponent<Animation>().Play("flying");
                    remoteState = RemoteAIState.MoveTo;
                    working = false;
				}
			} else {
				remoteState = RemoteAIState.InCover;
                working = false;
			}
		}
	}
	
	public void moveTo()
	{
		// Lerp with t = deltaTime*mySpeed/d moves about mySpeed units per second. For example, d
		// 30, speed 15 and dt 0.02 give t 0.01, a 0.3 unit step. Once t reaches 1 Lerp lands
		// exactly on the point, and the next call sees d 0 and switches to InCover.
		var d = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		if (d > 0) {
			transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed  / d);
		} else {
			remoteState = RemoteAIState.InCover;
		}
        working = false;
	}
	
	public IEnumerator stopAndPop()
	{
        isHurt = false;
       float waitforit = Random.Range(0,.2f);
        // The integer range 1 to 3 yields 1 or 2, choosing a 5-shot or 4-shot burst with its own
        // animation.
        int shoottype = Random.Range(1, 3);
        if (Alive) yield return new WaitForSeconds(waitforit);
		if (shoottype == 1) {
			GetComponent<Animation>().Play("fly_shooting");
			StartCoroutine(shootBullet(0,.1f,5));
			// The burst runs as a separate coroutine, and this loop only waits for the animation
			// to end before re-entering Shooting, so bursts repeat while the bot is alive.
			while (GetComponent<Animation>().IsPlaying("fly_shooting")) {
				yield return null;
			}  
        } else {
			GetComponent<Animation>().Play("fly_shooting2");
			StartCoroutine(shootBullet(0,.1f,4));
			while (GetComponent<Animation>().IsPlaying("fly_shooting2")) {
				yield return null;
			}  			
		}
		if (Alive) remoteState = RemoteAIState.Shooting;
        working = false;
	}
	
	public IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
	{
        Debug.Log("shooting");
        yield return new WaitForSeconds(iniDelay);
        var x = 0;
        // Each shot waits fireDelay first, so five shots at 0.1 s span about 0.5 s after iniDelay.
        while (x < numberofShots) {
        	Debug.Log("Shooting Bullet "+x);
        	yield return new WaitForSeconds(fireDelay);
			bulletManager.GetComponent<EnemyBullets>().shoot(gunMuzzle, playerBox);
			muzzleFlash.GetComponent<muzzleflash>().fireOnce();
			GetComponent<AudioSource> ().PlayOneShot (mgSfx);
        	x++;
        } 
	}
	
	public void lookAtPlayer() {
		var targetPos = playerBox.transform.position - transform.position;
		// Flattening y keeps the rotation to yaw, so the bot does not pitch toward the camera.
		targetPos.y = 0;
		var targetRot = Quaternion.LookRotation(targetPos);
       	transform.rotation = targetRot;
	}
	
	public IEnumerator goToCover()
	{
		Debug.Log("Going to Cover");
       	lookAtPlayer();
        isHurt = false;
        GetComponent<Animation>().Play("flying");
		// A zero wait still resumes no earlier than the next frame, after which the bot starts
		// shooting.
		yield return new WaitForSeconds(0);
		remoteState = RemoteAIState.Shooting;
        working = false;
	}
	
	public IEnumerator IsHurt()
	{
		// isHurt blocks repeated damage until stopAndPop or goToCover clears it. Each hit removes
		// 25 HP, so four hits take a fresh bot from 100 to 0 and call die.
		if (!isHurt) {
			isHurt = true;
			HP = HP-25;
			GetComponent<AudioSource> ().PlayOneShot (hitSfx1);
			if (HP <= 0) die();
			spark.GetComponent<muzzleflash>().fireOnce();
			
			GetComponent<Animation>().Play("hit");
			yield return new WaitForSeconds(GetComponent<Animation>()["hit"].length);
		}
        if (Alive) {
			remoteState = RemoteAIState.InCover;
        	working = false;
		}
	}
	
	public void death(int type)
	{	
		// Type 1 skips the hurt path and explodes at once. Any other type queues IsHurt unless a
		// hit is already being handled.
		if (type == 1) explode();
		else if (!isHurt) {
			remoteState = RemoteAIState.IsHurt;
        	working = false;
       	}
	}
	
	public void explode() {
		Debug.Log ("gib's ahoy!");
		if (Gib) {
			Gib.transform.position = transform.position;
			Gib.gameObject.GetComponent<Gibs>().splat();
		}
		// The bot jumps back to its Start position immediately. The Gib object is left at the spot
		// where the bot was.
		transform.position = spawnPos;
		StopAllCoroutines();
		Alive = false;
		remoteState = RemoteAIState.IsDying;
        working = false;
	}
	
	public void die()
	{
		Alive = false;
		StopAllCoroutines();
		if (!Alive) {
			Debug.Log ("remote bot DIE() Fired");
			remoteState = RemoteAIState.IsDying;
        	working = false;
		}
	}

	public IEnumerator isDying()
	{
		// Counts the kill in the shared GGF total once per death sequence.
		GGF.TotalKills++;
		
		exploded.GetComponent<muzzleflash>().fireOnce();
		// The integer Random.Range(1,2) returns only 1, so the clip played is "death1".
		var rnddeath = Random.Range(1,2);
		GetComponent<AudioSource> ().PlayOneShot (hitSfx3);
		Debug.Log("robot Death Animation Starting...");
		GetComponent<Animation>().Play("death"+rnddeath);
		yield return new WaitForSeconds(GetComponent<Animation>()["death"+rnddeath].length);
		Debug.Log("robot death Animation ending...");
		remoteState = RemoteAIState.IsDead;
	    working = false;
	}
	
	public void isDead()
	{
		Debug.Log ("Can Spawn true, and returned to starting position...");
		// In IsDead, Update leaves working true, so no further states are dispatched until reSpawn
		// or reStart clears it.
		if (!canSpawn) {
			transform.position = spawnPos;
			canSpawn = true;
		}
	}

	void Start()
	{
		// The bot aims and shoots at the MainCamera-tagged object, not at a Player tag.
		playerBox = GameObject.FindWithTag("MainCamera");
		Alive = false;
		canSpawn = true;
	    remoteState = RemoteAIState.DoNothing;
		// Remembered so explode and isDead can return the bot to where it was placed in the scene.
		spawnPos = transform.position;
	}

	public void reStart() {
		Alive = false;
		canSpawn = true;
		isHurt = false;
	    remoteState = RemoteAIState.DoNothing;
        working = false;
	}

	void Update ()
	{
        if (!working) {
            working = true;
		    switch (remoteState) {
		    case RemoteAIState.FindCover:
	        	StartCoroutine("firstCover");
	        	break;
		    case RemoteAIState.Shooting:
	        	StartCoroutine("stopAndPop");
	        	break;
		    case RemoteAIState.MoveTo:
	        	StartCoroutine("moveTo");
	        	break;
		    case RemoteAIState.InCover:
	        	StartCoroutine("goToCover");
	        	break;
		    case RemoteAIState.IsDying:
		        StartCoroutine(isDying());
	        	break;
		    case RemoteAIState.IsHurt:
	        	// Hurt preempts everything: running movement, burst and shot coroutines are
	        	// stopped before the hit reaction starts.
	        	StopAllCoroutines();
		        StartCoroutine("IsHurt");
	        	break;
		    case RemoteAIState.NewCover:
	        	StartCoroutine("newCover");
	        	break;
		    case RemoteAIState.IsDead:
	    		isDead();
        		Debug.Log ("Robot is dead fired off...");
	        	break;
		    case RemoteAIState.DoNothing:
	        	break;
		    }
        }
	}
}
