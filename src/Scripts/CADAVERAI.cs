/*
 * Drives one enemy through a state machine that Update polls every frame. Unless the busy flag
 * working is set, Update sets it and starts the handler for cadaState; most handlers choose the
 * next state and clear working when they finish. After reSpawn places the enemy, it walks a
 * name-sorted chain of spawn points. It then hops between random points of a ring group, and after
 * each move a coin flip makes it relocate or attack. Hits arrive through death; running out of HP
 * leads through die, isDying and isDead, which park it at its start position and set canSpawn for
 * the next reSpawn.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CADAVERAI : MonoBehaviour
{
	/// <summary>
	/// Its renderer is switched on by reSpawn and off by die.
	/// </summary>
	public GameObject shadow;

	public AudioClip[] movementNoise;

	/// <summary>
	/// One random clip plays on each hit that does not kill.
	/// </summary>
	public AudioClip[] hurtSfx;

	public AudioClip[] deathSfx;

	public AudioClip SpitSfx;

	/// <summary>
	/// attack indexes this with 0, 1 or 2, so it needs at least three clips.
	/// </summary>
	public AudioClip[] AttackSfx;

	public GameObject Gib;

	/// <summary>
	/// Distance moved per second toward the current waypoint; movespawn and moveTo turn it into a
	/// Lerp fraction.
	/// </summary>
	public int mySpeed = 8;

	/// <summary>
	/// Cleared only during the sting attack; while false, death ignores non-explosive hits.
	/// </summary>
	public bool vulnerable = true;

	private Transform TargetWaypoint;

	private Transform oldWayPoint;

	/// <summary>
	/// Group that gotoRing picks from; only reSpawn sets it.
	/// </summary>
	public Transform ringPointGroup;

	public GameObject currentRing;

	public GameObject oldRing;

	/// <summary>
	/// Rebuilt by gotoRing and newRing from their group's children, sorted by name.
	/// </summary>
	public GameObject[] ringPoints;

	public bool Alive;

	/// <summary>
	/// True while the enemy is free to be spawned; reSpawn clears it and isDead sets it again.
	/// </summary>
	public bool canSpawn;

	public Transform SpawnPoint;

	public GameObject bulletManager;

	public Transform mouth;

	/// <summary>
	/// Starting health; ishurt takes 25 per hit, so 75 means the third hit kills.
	/// </summary>
	public int MyHp = 75;

	private int HP;

	private CADState cadaState;

	/// <summary>
	/// Index of the last chosen ring point; newRing compares the next random index against it.
	/// </summary>
	public int oldCover;

	public string waypointName;

	public string ani;

	public Vector3 spawnPos;

	public float deathOffset;

	public int currentRingNumber;

	public GameObject swarmSpawner;

	public GameObject cadavermodel;

	/// <summary>
	/// Posture, either "crouch" or "stand"; it selects the idle, hit, death and attack animations.
	/// </summary>
	public string myPosition = "crouch";

	public Transform startPoint;

	public GameObject[] spawnPoints;

	public Transform spawnPointGroup;

	public int currentPoint;

	public int isNextRingOpen;

	/// <summary>
	/// Group that newRing picks from; SetRingPoint replaces it.
	/// </summary>
	public Transform newPointGroup;

	private Vector3 forwardpos;

	/// <summary>
	/// Set when a hit is queued and cleared by makeDecision, so further hits during the hurt
	/// animation are ignored.
	/// </summary>
	public bool isHurt;

	/// <summary>
	/// meleeRange reports true only when the distance to playerBox is strictly less than this.
	/// </summary>
	public float range = 4.5f;

	public GameObject playerBox;

	public GameObject MyTarget;

	/// <summary>
	/// Busy flag. While it is true, Update starts nothing, so only one handler runs at a time.
	/// </summary>
	public bool working;

	/// <summary>
	/// Resets health and flags, collects the children of spawnPoint as the path to walk, and starts
	/// MoveSpawn at the first of them. spawnPoint must have at least one child, because
	/// spawnPoints[0] is read.
	/// </summary>
	public virtual void reSpawn(GameObject ringPoints, Transform spawnPoint, int currentring, GameObject SwarmSpawner)
	{
		vulnerable = true;
		HP = MyHp;
		Alive = true;
		canSpawn = false;
		swarmSpawner = SwarmSpawner;
		_ = myPosition == "crouch";
		// The ringPoints parameter, not the field of the same name, supplies both ring groups
		// here.
		ringPointGroup = ringPoints.transform;
		newPointGroup = ringPoints.transform;
		spawnPoints = new GameObject[spawnPoint.GetChildCount()];
		int num = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(spawnPoint);
		Transform transform;
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			transform = (Transform)current;
			if (num < spawnPoint.GetChildCount())
			{
				spawnPoints[num] = transform.gameObject;
				UnityRuntimeServices.Update(enumerator, transform);
				num++;
			}
		}
		if (!RuntimeServices.EqualityOperator(spawnPoints, null))
		{
			// Sorting by name fixes the walk order, so children named A, B, C are visited in that
			// order whatever their hierarchy order.
			System.Array.Sort(spawnPoints, delegate(GameObject g1, GameObject g2)
			{
				return string.Compare(g1.name, g2.name);
			});
		}
		currentPoint = 0;
		SpawnPoint = spawnPoint;
		currentRingNumber = currentring;
		GetComponent<Animation>().Play("walk");
		// The enemy teleports onto the first point, so movespawn's first step finds distance zero
		// and moves on to the second point.
		base.transform.position = spawnPoints[0].transform.position;
		TargetWaypoint = spawnPoints[0].transform;
		Quaternion rotation = Quaternion.LookRotation(TargetWaypoint.transform.position - base.transform.position);
		base.transform.rotation = rotation;
		if ((bool)shadow)
		{
			shadow.GetComponent<Renderer>().enabled = true;
		}
		cadaState = CADState.MoveSpawn;
		Debug.Log("Going to First Spawn Rings...");
		// Clearing working lets the next Update dispatch MoveSpawn.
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
	/// Picks a random point of ringPointGroup without checking oldCover, so the same point can come
	/// up again, then starts MoveTo.
	/// </summary>
	public virtual void gotoRing()
	{
		lookAtPlayer();
		// Random.Range with integers excludes the maximum, so a group of 4 children yields an
		// index from 0 to 3.
		int num = UnityEngine.Random.Range(0, ringPointGroup.GetChildCount());
		oldCover = num;
		ringPoints = new GameObject[ringPointGroup.GetChildCount()];
		int num2 = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ringPointGroup);
		Transform transform;
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			transform = (Transform)current;
			if (num2 < ringPointGroup.GetChildCount())
			{
				ringPoints[num2] = transform.gameObject;
				UnityRuntimeServices.Update(enumerator, transform);
				num2++;
			}
		}
		System.Array.Sort(ringPoints, delegate(GameObject g1, GameObject g2)
		{
			return string.Compare(g1.name, g2.name);
		});
		TargetWaypoint = ringPoints[num].transform;
		if (myPosition == "crouch")
		{
			GetComponent<Animation>().Play("walk");
		}
		else
		{
			GetComponent<Animation>().Play("snakeidle");
		}
		cadaState = CADState.MoveTo;
		working = false;
	}

	public virtual void SetRingPoint(GameObject newpoints, int ring)
	{
		Debug.Log(string.Concat("Cadaver ", base.gameObject.name, "was assigned group ", newpoints.name, "and is considered to be ring ", ring));
		newPointGroup = newpoints.transform;
		currentRingNumber = ring;
	}

	/// <summary>
	/// Moves to a random point of the newly assigned group. With no group, or when the random index
	/// equals the previous one, it skips moving and goes back to MakeDecision.
	/// </summary>
	public virtual void newRing()
	{
		if (newPointGroup == null)
		{
			cadaState = CADState.MakeDecision;
			working = false;
			return;
		}
		ringPoints = null;
		int num = UnityEngine.Random.Range(0, newPointGroup.GetChildCount());
		ringPoints = new GameObject[newPointGroup.GetChildCount()];
		int num2 = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(newPointGroup);
		Transform transform;
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			transform = (Transform)current;
			if (num2 < newPointGroup.GetChildCount())
			{
				ringPoints[num2] = transform.gameObject;
				UnityRuntimeServices.Update(enumerator, transform);
				num2++;
			}
		}
		System.Array.Sort(ringPoints, delegate(GameObject g1, GameObject g2)
		{
			return string.Compare(g1.name, g2.name);
		});
		// oldCover holds an index, so the same index in a different group also counts as a repeat.
		if (oldCover != num)
		{
			TargetWaypoint = ringPoints[num].transform;
			oldCover = num;
			lookAtPlayer();
			if (myPosition == "crouch")
			{
				GetComponent<Animation>().Play("walk");
			}
			else
			{
				GetComponent<Animation>().Play("snakeidle");
			}
			cadaState = CADState.MoveTo;
			working = false;
		}
		else
		{
			cadaState = CADState.MakeDecision;
			working = false;
		}
	}

	/// <summary>
	/// Advances to the next spawn point after movespawn arrives. After the last point, currentPoint
	/// sits at Length for one more arrival frame, and only then does the state become NewRing. For
	/// example, with 3 points the index goes 0, 1, 2, 3, and the fourth arrival switches state.
	/// </summary>
	public virtual void spawnPath()
	{
		if (currentPoint < spawnPoints.Length)
		{
			currentPoint++;
			if (currentPoint == spawnPoints.Length)
			{
				currentPoint = spawnPoints.Length;
			}
			else
			{
				TargetWaypoint = spawnPoints[currentPoint].transform;
			}
		}
		else
		{
			cadaState = CADState.NewRing;
			working = false;
		}
	}

	/// <summary>
	/// The Lerp fraction speed×deltaTime÷distance moves exactly mySpeed×deltaTime units per frame.
	/// For example, with speed 8 and 0.02 s that is 0.16 units. Once the fraction reaches 1, Lerp
	/// clamps it and the enemy lands on the point.
	/// </summary>
	public virtual void movespawn()
	{
		float num = Vector3.Distance(base.transform.position, TargetWaypoint.transform.position);
		if (!(num <= 0f))
		{
			base.transform.position = Vector3.Lerp(base.transform.position, TargetWaypoint.transform.position, Time.deltaTime * (float)mySpeed / num);
			Vector3 vector = TargetWaypoint.transform.position - base.transform.position;
			Quaternion rotation = Quaternion.LookRotation(TargetWaypoint.transform.position - base.transform.position);
			base.transform.rotation = rotation;
		}
		else
		{
			spawnPath();
		}
		working = false;
	}

	/// <summary>
	/// Linecast from half a unit above the feet to a point one unit up and two units ahead; any
	/// collider in between counts as blocked.
	/// </summary>
	public virtual bool shootRay()
	{
		forwardpos = new Vector3(base.transform.position.x, base.transform.position.y + 1f, base.transform.position.z) + base.transform.forward * (float)2;
		Debug.DrawLine(new Vector3(base.transform.position.x, base.transform.position.y + 0.5f, base.transform.position.z), forwardpos, Color.red);
		if (Physics.Linecast(new Vector3(base.transform.position.x, base.transform.position.y + 0.5f, base.transform.position.z), forwardpos))
		{
			Debug.Log("I'm hitting something in front of me");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same stepping as movespawn, but the enemy keeps facing its target instead of its direction
	/// of travel. On arrival it returns to MakeDecision.
	/// </summary>
	public virtual void moveTo()
	{
		float num = Vector3.Distance(base.transform.position, TargetWaypoint.transform.position);
		if (!(num <= 0f))
		{
			base.transform.position = Vector3.Lerp(base.transform.position, TargetWaypoint.transform.position, Time.deltaTime * (float)mySpeed / num);
			lookAtPlayer();
		}
		else
		{
			cadaState = CADState.MakeDecision;
		}
		working = false;
	}

	/// <summary>
	/// Ring 0 within melee range rolls one of four attacks. On any ring above 0, a crouching enemy
	/// rises, spits and crouches again. Otherwise nothing happens before returning to MakeDecision.
	/// </summary>
	public virtual IEnumerator attack()
	{
		int attack = 0;
		float waitforit = UnityEngine.Random.Range(0f, 0.4f);
		if (Alive)
		{
			yield return new WaitForSeconds(waitforit);
		}
		if (currentRingNumber == 0 && meleeRange())
		{
			// Integer range 1 to 5 yields 1, 2, 3 or 4.
			int attacktype = UnityEngine.Random.Range(1, 5);
			if (attacktype == 1)
			{
				if (myPosition == "stand")
				{
					if (Alive)
					{
						GetComponent<Animation>().Play("snaketostand");
						while (GetComponent<Animation>().IsPlaying("snaketostand"))
						{
							yield return null;
						}
					}
					myPosition = "crouch";
				}
				// Yields 1 or 2, which picks the sound clip and the animation "attack0" followed
				// by that number.
				attack = UnityEngine.Random.Range(1, 3);
				GetComponent<AudioSource>().PlayOneShot(AttackSfx[attack]);
				if (Alive)
				{
					GetComponent<Animation>().Play(RuntimeServices.op_Addition("attack0", attack));
					while (GetComponent<Animation>().IsPlaying(RuntimeServices.op_Addition("attack0", attack)))
					{
						yield return null;
					}
				}
			}
			else if (attacktype == 2)
			{
				myPosition = "crouch";
				vulnerable = false;
				GetComponent<Animation>().Play("sting");
				while (GetComponent<Animation>().IsPlaying("sting"))
				{
					yield return null;
				}
				vulnerable = true;
			}
			else if (attacktype == 3)
			{
				if (Alive)
				{
					StartCoroutine_Auto(shootBullet(0.1f, 0.1f, 1));
					GetComponent<Animation>().Play("spit");
					while (GetComponent<Animation>().IsPlaying("spit"))
					{
						yield return null;
					}
				}
			}
			else if (attacktype == 4)
			{
				// attack is still 0 on this branch, so AttackSfx[0] plays.
				GetComponent<AudioSource>().PlayOneShot(AttackSfx[attack]);
				if (Alive)
				{
					GetComponent<Animation>().Play("snakebite");
					while (GetComponent<Animation>().IsPlaying("snakebite"))
					{
						yield return null;
					}
					myPosition = "crouch";
				}
			}
		}
		if (currentRingNumber > 0)
		{
			int attacktype2 = UnityEngine.Random.Range(1, 3);
			// A standing enemy on an outer ring skips this block and does not attack.
			if (myPosition == "crouch")
			{
				if (Alive)
				{
					GetComponent<Animation>().Play("snakegotoidle");
					while (GetComponent<Animation>().IsPlaying("snakegotoidle"))
					{
						yield return null;
					}
					myPosition = "stand";
				}
				if (Alive)
				{
					StartCoroutine_Auto(shootBullet(0.1f, 0.1f, 1));
					Debug.Log("spitting");
					GetComponent<Animation>().Play("snakespit");
					while (GetComponent<Animation>().IsPlaying("snakespit"))
					{
						yield return null;
					}
				}
				if (Alive)
				{
					GetComponent<Animation>().Play("snaketostand");
					while (GetComponent<Animation>().IsPlaying("snaketostand"))
					{
						yield return null;
					}
					myPosition = "crouch";
				}
			}
		}
		// If the enemy died meanwhile, die has already set IsDying, so the state is left alone.
		if (Alive)
		{
			cadaState = CADState.MakeDecision;
			working = false;
		}
	}

	/// <summary>
	/// Runs alongside the animation that started it. With the arguments 0.1, 0.1 and 1, a single
	/// shot fires 0.2 s after the start. StopAllCoroutines cancels it like any other coroutine.
	/// </summary>
	public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
	{
		Debug.Log("cadaver shooting spit!");
		yield return new WaitForSeconds(iniDelay);
		int x = 0;
		while (x < numberofShots)
		{
			Debug.Log(RuntimeServices.op_Addition("Shooting Bullet ", x));
			yield return new WaitForSeconds(fireDelay);
			((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(mouth, MyTarget);
			GetComponent<AudioSource>().PlayOneShot(SpitSfx);
			x++;
		}
	}

	/// <summary>
	/// Zeroing the height difference limits the turn to yaw, so the enemy never tilts up or down
	/// toward its target.
	/// </summary>
	public virtual void lookAtPlayer()
	{
		Vector3 v = MyTarget.transform.position - base.transform.position;
		v.y = 0f;
		Quaternion rotation = Quaternion.LookRotation(v);
		base.transform.rotation = rotation;
	}

	public virtual IEnumerator makeDecision()
	{
		isHurt = false;
		// Yields 0 or 1, an even chance of attacking or relocating.
		int think = UnityEngine.Random.Range(0, 2);
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Cadaver ", base.gameObject.name), "is thinking"));
		lookAtPlayer();
		if (myPosition == "crouch")
		{
			GetComponent<Animation>().Play("idle");
			yield return new WaitForSeconds(0.1f);
		}
		if (myPosition == "stand")
		{
			GetComponent<Animation>().Play("snakeidle");
			yield return new WaitForSeconds(0.1f);
		}
		if (think == 1)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Cadaver ", base.gameObject.name), "has decided to go to another ring..."));
			// Ring 0 never checks for obstacles. Elsewhere, a blocked view keeps the enemy within
			// ringPointGroup instead of moving to newPointGroup.
			if (currentRingNumber != 0 && shootRay())
			{
				Debug.Log("Something is in front of my I'm going to move to another ring in my current group.");
				cadaState = CADState.GoToRing;
				working = false;
			}
			else
			{
				cadaState = CADState.NewRing;
				working = false;
			}
		}
		else
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Cadaver ", base.gameObject.name), "has decided to ATTACK!"));
			cadaState = CADState.Attack;
			working = false;
		}
	}

	/// <summary>
	/// Type 1 explodes at once. Any other type queues the hurt state, which Update handles on a
	/// later frame, and only when the enemy is vulnerable and not already hurt.
	/// </summary>
	public virtual void death(int type)
	{
		if (type == 1)
		{
			explode();
		}
		else if (vulnerable && !isHurt)
		{
			isHurt = true;
			cadaState = CADState.IsHurt;
			working = false;
		}
	}

	public virtual void die()
	{
		if ((bool)shadow)
		{
			shadow.GetComponent<Renderer>().enabled = false;
		}
		// Stopping coroutines first keeps a running attack or hurt sequence from setting a later
		// state over IsDying.
		StopAllCoroutines();
		Alive = false;
		if (!Alive)
		{
			Debug.Log("Cadaver is dead, boo hoo.");
			int num = UnityEngine.Random.Range(0, deathSfx.Length);
			GetComponent<AudioSource>().PlayOneShot(deathSfx[num]);
			cadaState = CADState.IsDying;
			working = false;
		}
	}

	public virtual void explode()
	{
		Debug.Log("gib's ahoy!");
		StopAllCoroutines();
		// The gib effect only plays if the enemy was still alive, so a second explosion shows
		// nothing.
		if (Alive)
		{
			Gib.transform.position = base.transform.position;
			((Gibs)Gib.gameObject.GetComponent(typeof(Gibs))).splat();
		}
		Alive = false;
		base.transform.position = spawnPos;
		cadaState = CADState.IsDying;
		working = false;
	}

	public virtual bool meleeRange()
	{
		float num = Vector3.Distance(base.transform.position, playerBox.transform.position);
		if (!(num >= range))
		{
			return true;
		}
		return false;
	}

	public virtual IEnumerator ishurt()
	{
		Debug.Log("Cadaver HIT!");
		// With MyHp 75, HP goes 50, 25, 0, so the third hit calls die.
		HP -= 25;
		if (HP <= 0)
		{
			die();
			yield break;
		}
		int rnd = UnityEngine.Random.Range(0, hurtSfx.Length);
		GetComponent<AudioSource>().PlayOneShot(hurtSfx[rnd]);
		// Copies the x and z of cadavermodel onto this object's position before the hit animation
		// plays; the height stays unchanged.
		float num = cadavermodel.transform.position.x;
		Vector3 vector = base.transform.position;
		vector.x = num;
		base.transform.position = vector;
		float num3 = cadavermodel.transform.position.z;
		Vector3 vector2 = base.transform.position;
		vector2.z = num3;
		base.transform.position = vector2;
		if (myPosition == "stand")
		{
			GetComponent<Animation>().Play("snakehit");
			while (GetComponent<Animation>().IsPlaying("snakehit"))
			{
				yield return null;
			}
		}
		else
		{
			GetComponent<Animation>().Play("hit");
			while (GetComponent<Animation>().IsPlaying("hit"))
			{
				yield return null;
			}
		}
		Debug.Log("Moving to Make Decision");
		cadaState = CADState.MakeDecision;
		working = false;
	}

	public virtual IEnumerator isDying()
	{
		// The crouch range gives 1 or 2, while the stand range gives only 1, so the standing death
		// is always "snakedeath01".
		int rnddeathcrouch = UnityEngine.Random.Range(1, 3);
		int rnddeathstand = UnityEngine.Random.Range(1, 2);
		float num = cadavermodel.transform.position.x;
		Vector3 vector = base.transform.position;
		vector.x = num;
		base.transform.position = vector;
		float num3 = cadavermodel.transform.position.z;
		Vector3 vector2 = base.transform.position;
		vector2.z = num3;
		base.transform.position = vector2;
		if (myPosition == "stand")
		{
			GetComponent<Animation>().Play(RuntimeServices.op_Addition("snakedeath0", rnddeathstand));
			yield return new WaitForSeconds(GetComponent<Animation>()[RuntimeServices.op_Addition("snakedeath0", rnddeathstand)].length);
		}
		if (myPosition == "crouch")
		{
			GetComponent<Animation>().Play(RuntimeServices.op_Addition("death0", rnddeathcrouch));
			yield return new WaitForSeconds(GetComponent<Animation>()[RuntimeServices.op_Addition("death0", rnddeathcrouch)].length);
		}
		cadaState = CADState.IsDead;
		working = false;
	}

	/// <summary>
	/// Runs once per death, because it leaves working set and Update stops dispatching. The kill
	/// count therefore rises only once.
	/// </summary>
	public virtual void isDead()
	{
		base.transform.position = spawnPos;
		GGF.TotalKills++;
		Debug.Log("Im Dead");
		if (!canSpawn)
		{
			canSpawn = true;
		}
	}

	public virtual void SetTarget(GameObject target)
	{
		MyTarget = target;
	}

	public virtual void Start()
	{
		// The object tagged MainCamera serves as the melee reference and the default target.
		// SetTarget can change the target but not playerBox.
		playerBox = GameObject.FindWithTag("MainCamera");
		MyTarget = playerBox;
		HP = MyHp;
		Alive = false;
		canSpawn = true;
		cadaState = CADState.DoNothing;
		// The position at scene start is where dead or exploded enemies are parked.
		spawnPos = base.transform.position;
	}

	/// <summary>
	/// Returns to the idle pool state without moving the enemy or restoring HP; reSpawn does both.
	/// </summary>
	public virtual void reStart()
	{
		Alive = false;
		canSpawn = true;
		cadaState = CADState.DoNothing;
		working = false;
	}

	public virtual void Update()
	{
		if (working)
		{
			return;
		}
		working = true;
		switch (cadaState)
		{
		case CADState.Restart:
			// reSpawn needs four arguments, so it has to be called directly; the Restart state
			// does not supply them.
			StartCoroutine("reSpawn");
			break;
		case CADState.GoToRing:
			StartCoroutine("gotoRing");
			break;
		case CADState.NewRing:
			StartCoroutine("newRing");
			break;
		case CADState.MakeDecision:
			StartCoroutine("makeDecision");
			break;
		case CADState.Attack:
			StartCoroutine("attack");
			break;
		case CADState.MoveTo:
			StartCoroutine("moveTo");
			break;
		// Dodge runs the same dying sequence as IsDying.
		case CADState.Dodge:
			StartCoroutine_Auto(isDying());
			break;
		case CADState.MoveSpawn:
			StartCoroutine("movespawn");
			break;
		case CADState.IsHurt:
			// A hit cancels whatever attack or decision was running before the hurt sequence
			// starts.
			StopAllCoroutines();
			StartCoroutine("ishurt");
			break;
		case CADState.IsDying:
			StartCoroutine_Auto(isDying());
			break;
		case CADState.IsDead:
			isDead();
			Debug.Log("State IsDead fired off");
			break;
		case CADState.DoNothing:
			break;
		}
	}

	public virtual void Main()
	{
	}
}
