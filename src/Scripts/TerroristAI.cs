/*
 * Drives one enemy soldier through a per-frame state machine: Update runs the handler for the
 * current aiState only while working is false, and every handler or coroutine clears working when
 * it finishes, so one step runs at a time. After reSpawn the states go FindCover, MoveTo, InCover,
 * then Shooting, which repeats a pop-up-and-fire cycle. The shot methods clear Alive and end in
 * IsDead, whose handler sets canSpawn so canISpawn reports the unit as reusable.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TerroristAI : MonoBehaviour
{
	public AudioClip mgSfx;
	public AudioClip hitSfx;
	public AudioClip fallSfx;
	public int mySpeed = 2;
	public int CoverType;
	public int RunorStrafe;
	public Transform TargetWaypoint;
	private bool Alive;
	private bool canSpawn;
	public Transform SpawnPoint;
	public GameObject bulletManager;
	public Transform gunMuzzle;
	public GameObject muzzleFlash;
	/// <summary>
	/// Starts as IsDead in Start, so a fresh unit reports that it can spawn until reSpawn is
	/// called.
	/// </summary>
	private AIState aiState;
	public GameObject playerBox;
	/// <summary>
	/// Set by Update before dispatch; while true no new state step starts, which keeps coroutines
	/// from being started again every frame.
	/// </summary>
	public bool working;

	/// <summary>
	/// coverType and runorStrafe must be boxed ints or the casts throw; a non-Transform spawnPoint
	/// becomes null and fails at the position copy.
	/// </summary>
	public virtual void reSpawn(object spawnPoint, object targetWaypoint, object runorStrafe, object coverType)
	{
		Debug.Log("Respawned");
		CoverType = (int)coverType;
		RunorStrafe = (int)runorStrafe;
		TargetWaypoint = targetWaypoint as Transform;
		SpawnPoint = spawnPoint as Transform;
		Alive = true;
		canSpawn = false;
		GetComponent<Animation>().Play("idle");
		transform.position = SpawnPoint.transform.position;
		aiState = AIState.FindCover;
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

	public virtual void findCover()
	{
		Quaternion newrot = Quaternion.LookRotation(TargetWaypoint.transform.position - transform.position);
		transform.rotation = newrot;
		// A RunorStrafe of 1 runs facing the waypoint; any other value turns to face the player
		// and strafes instead.
		if (RunorStrafe == 1)
		{
			GetComponent<Animation>().Play("run");
			aiState = AIState.MoveTo;
			working = false;
		}
		else
		{
			lookAtPlayer();
			GetComponent<Animation>().Play("strafe");
			aiState = AIState.MoveTo;
			working = false;
		}
	}

	public virtual void newCover()
	{
	}

	public virtual void moveTo()
	{
		if (Alive)
		{
			float dist = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
			if (dist > 0)
			{
				// Using speed / dist as t moves about mySpeed * deltaTime units per frame; near
				// the end t passes 1 and Lerp clamps to the target, e.g. dist 0.05, speed 2, delta
				// 0.033 gives t 1.32, so the next frame sees dist 0.
				transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed / dist);
			}
			else
			{
				aiState = AIState.InCover;
			}
		}
		working = false;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the pause before popping up is 1 to 3
	/// seconds; each later phase rechecks Alive so a kill mid-cycle stops it.
	/// </summary>
	public virtual IEnumerator stopAndPop()
	{
		int waitforit = Random.Range(1, 4);
		if (CoverType == 1)
		{
			if (Alive)
			{
				yield return new WaitForSeconds(waitforit);
				GetComponent<Animation>().Play("crouched_to_standing_cnt");
				yield return new WaitForSeconds(GetComponent<Animation>()["crouched_to_standing_cnt"].length);
			}
			if (Alive)
			{
				GetComponent<Animation>().Play("standing_shoot_cnt");
				// Started without waiting, so the four shots run alongside the shooting animation.
				StartCoroutine(shootBullet(0.3f, 0.2f, 4));
				yield return new WaitForSeconds(GetComponent<Animation>()["standing_shoot_cnt"].length);
			}
			if (Alive)
			{
				GetComponent<Animation>().Play("standing_to_crouched_cnt");
				yield return new WaitForSeconds(GetComponent<Animation>()["standing_to_crouched_cnt"].length);
			}
		}
		// The state stays Shooting, so clearing working lets Update start the whole cycle again.
		working = false;
	}

	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
	{
		yield return new WaitForSeconds(iniDelay);
		// Alive is checked before each shot, so shots stop once the unit is killed.
		for (var x = 0; x < numberofShots; x++)
		{
			if (Alive)
			{
				yield return new WaitForSeconds(fireDelay);
				((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, playerBox);
				((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
				GetComponent<AudioSource>().PlayOneShot(mgSfx);
			}
		}
	}

	/// <summary>
	/// Depth-first search for a child named "bullet"; with no match it returns the transform it was
	/// given, which is why the caller compares the returned name instead of checking for null.
	/// </summary>
	public virtual Transform findBone(Transform parent)
	{
		foreach (Transform childPiece in parent)
		{
			if (childPiece.name == "bullet")
			{
				return childPiece;
			}
			Transform boneReturn;
			boneReturn = findBone(childPiece);
			if (boneReturn.name == "bullet")
			{
				return boneReturn;
			}
		}
		return parent;
	}

	public virtual void lookAtPlayer()
	{
		Quaternion newrot = Quaternion.LookRotation(playerBox.transform.position - transform.position);
		transform.rotation = newrot;
	}

	public virtual IEnumerator goToCover()
	{
		Debug.Log("Going to Cover");
		// For other cover types the state stays InCover and this coroutine is simply restarted on
		// each later frame.
		if (CoverType == 1 && Alive)
		{
			GetComponent<Animation>().Play("standing_to_crouched_cnt");
			yield return new WaitForSeconds(GetComponent<Animation>()["standing_to_crouched_cnt"].length);
			lookAtPlayer();
			aiState = AIState.Shooting;
		}
		working = false;
	}

	public virtual IEnumerator torsoShot()
	{
		if (Alive)
		{
			// Cleared before the wait, so a second hit during the death animation does nothing and
			// other coroutines stop at their Alive checks.
			Alive = false;
			GetComponent<AudioSource>().PlayOneShot(hitSfx);
			int rnddeath = Random.Range(1, 4);
			GetComponent<Animation>().Play("standing_death_0" + rnddeath);
			yield return new WaitForSeconds(GetComponent<Animation>()["standing_death_0" + rnddeath].length);
			aiState = AIState.IsDead;
		}
	}

	public virtual IEnumerator headShot()
	{
		if (Alive)
		{
			GetComponent<AudioSource>().PlayOneShot(hitSfx);
			Alive = false;
			int rnddeath = Random.Range(1, 4);
			GetComponent<Animation>().Play("standing_death_0" + rnddeath);
			yield return new WaitForSeconds(GetComponent<Animation>()["standing_death_0" + rnddeath].length);
			aiState = AIState.IsDead;
		}
	}

	public virtual void isDying()
	{
		Alive = false;
		canSpawn = false;
	}

	public virtual void isDead()
	{
		Alive = false;
		canSpawn = true;
	}

	public virtual void Start()
	{
		playerBox = GameObject.FindWithTag("MainCamera");
		Alive = false;
		canSpawn = true;
		aiState = AIState.IsDead;
		// If no "bullet" child exists, shots come from the unit's own root transform.
		gunMuzzle = findBone(transform);
	}

	public virtual void Update()
	{
		if (!working)
		{
			working = true;
			var state = aiState;
			if (state == AIState.FindCover)
			{
				findCover();
			}
			else if (state == AIState.Shooting)
			{
				StartCoroutine(stopAndPop());
			}
			else if (state == AIState.MoveTo)
			{
				moveTo();
			}
			else if (state == AIState.InCover)
			{
				StartCoroutine(goToCover());
			}
			else if (state == AIState.IsDying)
			{
				isDying();
			}
			else if (state == AIState.IsDead)
			{
				isDead();
			}
		}
	}

	public virtual void Main()
	{
	}
}
