/*
 * Enemy that, while it is alive and the main camera is closer than viewDistance, repeats an attack
 * cycle: stopAndPop waits waitforit seconds, plays "spitloop" and starts shootBullet, which fires
 * through the EnemyBullets component on bulletManager. The shooting flag stops Update from
 * starting a new cycle until the current one ends. death subtracts damage, and at zero or below
 * swaps the model for the gib head and body through isDying. Once dead, Update advances the
 * dolly's StopAndPopPath a single time, guarded by done. Reset and resetEnemy undo the gib state
 * using the head position cached in Start.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class FireSpitter : MonoBehaviour
{
	public AudioClip DeathSfx;
	public AudioClip hurtSfx;
	public GameObject GibHead;
	public GameObject GibBody;
	/// <summary>
	/// Update skips everything while the distance to the camera is at or above this value.
	/// </summary>
	public float viewDistance = 10;
	public GameObject thePlayer;
	public GameObject muzzleFlash;
	public GameObject explosionFlash;
	public bool cover = true;
	public int HP = 100;
	private int currentPoint;
	public bool canSpawn = true;
	/// <summary>
	/// True while a stopAndPop cycle or a hit reaction is running; Update starts a new cycle only
	/// when this is false.
	/// </summary>
	public bool shooting;
	public AudioClip hitSfx;
	public bool Alive = true;
	public float deathOffset;
	public AudioClip mgSfx;
	public GameObject bulletManager;
	public Transform gunMuzzle;
	public float shootDelay = 0.2f;
	public float shotSpacing = 0.1f;
	public int numberOfShots = 3;
	public Vector3 headPos;
	public GameObject GameDolly;
	private float vdistance;
	public GameObject ModelMesh;
	public float waitforit;
	public bool DontChangeCheckPoint;
	/// <summary>
	/// Latches so the path is advanced only once after death; neither Reset nor resetEnemy clears
	/// it.
	/// </summary>
	public bool done;
	public int NextCheckPoint;
	public bool WaitForFriendToDie;
	public GameObject Friend;
	public virtual void Start() //Perform any setup the script needs at the scene start. Called once
	{
		GibHead.gameObject.GetComponent<Collider>().enabled = false;
		GibHead.gameObject.GetComponent<Renderer>().enabled = false;
		GibHead.GetComponent<Rigidbody>().isKinematic = true;
		// Cached so Reset can put the detached head back after physics has moved it.
		headPos = GibHead.gameObject.transform.localPosition;
		GibBody.gameObject.GetComponent<Renderer>().enabled = false;
		// Update dereferences both of these every frame, so the scene needs objects tagged "Dolly"
		// and "MainCamera".
		GameDolly = GameObject.FindGameObjectWithTag("Dolly");
		thePlayer = GameObject.FindWithTag("MainCamera");
		Alive = true;
		canSpawn = true;
		shooting = false;
		return;
	}

	/// <summary>
	/// Each shot waits fireDelay before it fires, so the first shot comes after iniDelay plus
	/// fireDelay. With the defaults 0.2, 0.1 and 3, shots land at about 0.3, 0.4 and 0.5 seconds.
	/// </summary>
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
	{
		yield return new WaitForSeconds(iniDelay);
		int x = 0;
		while(x < numberofShots)
		{
			yield return new WaitForSeconds(fireDelay);
			((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, thePlayer);
			GetComponent<AudioSource>().PlayOneShot(mgSfx);
			x++;
		}
	}

	public virtual IEnumerator isDying(float hold)
	{
		if(explosionFlash != null)
		{
			explosionFlash.GetComponent<ParticleEmitter>().Emit();
		}
		ModelMesh.GetComponent<Renderer>().enabled = false;
		GibHead.gameObject.GetComponent<Renderer>().enabled = true;
		GibHead.GetComponent<Rigidbody>().isKinematic = false;
		GibBody.GetComponent<Renderer>().enabled = true;
		GibHead.gameObject.GetComponent<Collider>().enabled = true;
		Alive = false;
		canSpawn = false;
		// Once this hold ends, isDead sets canSpawn true again, so canISpawn reports true after
		// the death display finishes.
		yield return new WaitForSeconds(hold);
		isDead();
	}

	public virtual void isDead()
	{
		Alive = false;
		canSpawn = true;
	}

	public virtual bool isAlive()
	{
		return Alive;
	}

	public virtual bool canISpawn()
	{
		return canSpawn;
	}

	public virtual void Reset()
	{
		GibHead.gameObject.GetComponent<Collider>().enabled = false;
		GibHead.transform.localPosition = headPos;
		GibHead.gameObject.GetComponent<Renderer>().enabled = false;
		GibHead.GetComponent<Rigidbody>().isKinematic = true;
		GibHead.GetComponent<Rigidbody>().velocity = Vector3.zero;
		GibHead.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GibBody.gameObject.GetComponent<Renderer>().enabled = false;
		ModelMesh.GetComponent<Renderer>().enabled = true;
		Alive = true;
		canSpawn = true;
		shooting = false;
	}

	public virtual void death(int hit)
	{
		// Cancels any running attack cycle, so the bullets still queued in shootBullet are dropped
		// when the enemy is hit.
		StopAllCoroutines();
		HP -= hit;
		// Example: HP 100 and hits of 40 give 60, then 20, then -20, which takes this branch. The
		// checkpoint is written on every lethal hit, but the sound and isDying run only on the
		// first one, while Alive is still true.
		if(HP <= 0)
		{
			if(!DontChangeCheckPoint)
			{
				GGF.CheckPoint = NextCheckPoint;
			}
			if(Alive)
			{
				GetComponent<AudioSource>().PlayOneShot(DeathSfx);
				Alive = false;
				StartCoroutine_Auto(isDying(0.2f));
			}
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(hitSfx);
			// The cancelled stopAndPop no longer clears shooting; hit clears it after one second,
			// which lets Update restart the attack.
			StartCoroutine_Auto(this.hit());
		}
	}

	public virtual IEnumerator hit()
	{
		GetComponent<Animation>().Play("hit");
		yield return new WaitForSeconds(1);
		shooting = false;
		yield return null;
	}

	public virtual IEnumerator stopAndPop()
	{
		if(Alive)
		{
			shooting = true;
			yield return new WaitForSeconds(waitforit);
			deathOffset = 0;
			GetComponent<Animation>().Play("spitloop");
			StartCoroutine_Auto(shootBullet(shootDelay, shotSpacing, numberOfShots));
			// Keeps shooting true until the animation ends, so cycles never overlap.
			while(GetComponent<Animation>().IsPlaying("spitloop"))
			{
				yield return null;
			}
		}
		shooting = false;
	}

	public virtual void resetEnemy(Transform Point)
	{
		HP = 100;
		Alive = true;
		canSpawn = true;
		shooting = false;
		ModelMesh.GetComponent<Renderer>().enabled = true;
		transform.position = Point.transform.position;
		// HP is restored only here; Reset alone leaves HP at its last value.
		Reset();
	}

	public virtual void Update() //Update is called once per frame- keep all code in here to a minimum
	{
		vdistance = Vector3.Distance(transform.position, thePlayer.transform.position);
		// Runs only when the distance is strictly less than viewDistance.
		if(!(vdistance >= viewDistance))
		{
			if(!Alive && GGF.PlayerAlive)
			{
				// A dead spitter advances the path only while GetPointLength returns 4.
				if(((StopAndPopPath)GameDolly.GetComponent(typeof(StopAndPopPath))).GetPointLength() == 4)
				{
					if(WaitForFriendToDie)
					{
						// In this branch the path waits until Friend's FireSpitter is no longer
						// Alive, and the checkpoint is not changed.
						if(!((FireSpitter)Friend.GetComponent(typeof(FireSpitter))).Alive && !done)
						{
							done = true;
							((StopAndPopPath)GameDolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
						}
					}
					else if(!done)
					{
						done = true;
						// With DontChangeCheckPoint set, done still latches but this branch never
						// calls triggerNext.
						if(!DontChangeCheckPoint)
						{
							Debug.Log(RuntimeServices.op_Addition("Checkpoint Set To ", NextCheckPoint));
							GGF.CheckPoint = NextCheckPoint;
							((StopAndPopPath)GameDolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
						}
					}
				}
			}
			// This check does not look at GGF.PlayerAlive.
			if(Alive && !shooting)
			{
				StartCoroutine_Auto(stopAndPop());
			}
		}
		return;
	}

	public virtual void Main()
	{
	}
}
