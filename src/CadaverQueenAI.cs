/*
 * Drives a boss enemy as a state machine that plays attack and reaction animations and sounds and
 * updates shared GGF game values. Update checks cqState each frame and, while the working flag is
 * clear, starts the routine for that state and sets working. Each routine clears working when it
 * finishes, often after choosing the next state. The usual loop is Idle, then an attack, then
 * CoolOff, then back to Idle. Hurt, death and opRoar change the state from outside this loop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CadaverQueenAI : MonoBehaviour {
	
	public GameObject Dolly;
	
	public AudioClip deathSfx;
	
	public AudioClip HitSfx;
	
	public AudioClip clearSfx;
	
	public AudioClip StopSfx;
	
	public AudioClip SpewSfx;
	
	public AudioClip CenterStab;
	
	public AudioClip Roar;
	
	public AudioClip Walk;
	
	public GameObject shadow;
	
	
	public GameObject GameCamera;
	
	public GameObject PlayerBox;
	
	public int NextCheckPoint = 4;
	
	public Transform TargetWaypoint;
	
	public GameObject[] ObjectsToSpew;
	
	public GameObject BgMusic;
	
	
	public GameObject[] spatter;

	public bool Alive = true;

	public int HP = 6;

	public int mySpeed = 6;

	public GameObject Mouth;

	/// <summary>
	/// Set true only by ActivateHitBox during a stomp. Hurt is ignored unless it is true.
	/// </summary>
	public bool HitBoxActive;

	private CQIState cqState;

	/// <summary>
	/// Attack codes read in a cycle by Idle. 1 means spit, 2 means sting, and any other value means
	/// stomp.
	/// </summary>
	public int[] AISequence;

	public int id;

	public int rnd = 1;

	public bool isHurt;

	/// <summary>
	/// When true, Update starts nothing. Hiding and DoNothing leave it set, so the boss stays still
	/// until Hurt, death, StopIt or MoveCQ (through opRoar) clears it.
	/// </summary>
	public bool working;

	public void Start ()
	{
		GGF.BossHealth = HP;
		cqState = CQIState.Hiding;
	}

	public void moveTo ()
	{
		// The Lerp fraction deltaTime*mySpeed/distance moves the boss about mySpeed units per
		// second. At distance 12, speed 6 and a deltaTime of 0.02, t is 0.01, so the boss moves
		// 0.12 units. Once the remaining distance is no more than one frame's step, t reaches 1
		// and the boss lands on the waypoint. The next call sees a distance of 0 and switches to
		// Idle.
		float num = Vector3.Distance(transform.position, TargetWaypoint.position);
		if (num > 0f)
		{
			transform.position = Vector3.Lerp(transform.position, TargetWaypoint.position, Time.deltaTime * (float)mySpeed / num);
		}
		else
		{
			cqState = CQIState.Idle;
		}
		working = false;
	}

	public IEnumerator Idle ()
	{
		isHurt = false;
		GetComponent<Animation>().Play("cq_idle");
		yield return new WaitForSeconds(GetComponent<Animation>()["cq_idle"].length);
		// id starts at 0 and is increased before it is read, so the first pick is AISequence[1].
		// With a length of 3, an id of 2 wraps to 0. With an empty array the index 0 read throws.
		if (id < AISequence.Length - 1)
		{
			id++;
		}
		else
		{
			id = 0;
		}
		rnd = AISequence[id];
		if (rnd == 1)
		{
			cqState = CQIState.Spitting;
		}
		else if (rnd == 2)
		{
			cqState = CQIState.Stinging;
		}
		else
		{
			cqState = CQIState.Stomping;
		}
		working = false;
	}

	public IEnumerator opRoar ()
	{
		// Nothing else in this code sets isHurt before the battle starts, so the roar normally
		// plays and ends with MoveCQ starting the walk.
		GGF.BossBattle = true;
		if (!isHurt)
		{
			GetComponent<AudioSource>().PlayOneShot(Roar);
			GetComponent<Animation>().Play("cq_opening_roar");
			yield return new WaitForSeconds(GetComponent<Animation>()["cq_opening_roar"].length);
			MoveCQ();
		}
	}

	public void Hurt ()
	{
		// Clearing working lets the next Update see the isHurt state, stop every running routine
		// and start IsHurt.
		if (HitBoxActive)
		{
			cqState = CQIState.isHurt;
			working = false;
		}
	}

	public void StopIt ()
	{
		cqState = CQIState.Idle;
		working = false;
	}

	public IEnumerator IsHurt ()
	{
		if (!isHurt)
		{
			((Gun)GameCamera.GetComponent(typeof(Gun))).ToggleOn();
			isHurt = true;
			// Closing the hit box at once means a single stomp window takes off at most one HP.
			HitBoxActive = false;
			GetComponent<AudioSource>().PlayOneShot(HitSfx);
			HP--;
			StartCoroutine(((WhiteGlow)GameCamera.GetComponent(typeof(WhiteGlow))).Fade(0.3f, relative: false, noRelease: false));
			GGF.BossHealth = HP;
			// death sets the state to IsDying, so the dying sequence follows.
			if (HP <= 0)
			{
				death();
				working = false;
			}
			GetComponent<Animation>().Play("cq_hurt");
			yield return new WaitForSeconds(GetComponent<Animation>()["cq_hurt"].length);
			cqState = CQIState.Idle;
			working = false;
		}
	}

	public void MoveCQ ()
	{
		GetComponent<AudioSource>().PlayOneShot(Walk);
		GetComponent<Animation>().Play("cq_walk");
		BgMusic.GetComponent<AudioSource>().Play();
		cqState = CQIState.MoveTo;
		working = false;
	}

	public void death ()
	{
		// Alive guards the block so the kill count and music stop happen once.
		if (Alive)
		{
			GGF.BossBattle = false;
			BgMusic.GetComponent<AudioSource>().Stop();
			if ((bool)shadow)
			{
				shadow.GetComponent<Renderer>().enabled = false;
			}
			GGF.TotalKills++;
			Debug.Log("CQ death animation");
			// Stops routines still running, such as timers or spit waves, before the dying
			// sequence starts.
			StopAllCoroutines();
			Alive = false;
			cqState = CQIState.IsDying;
			working = false;
		}
	}

	public IEnumerator SpitJuice ()
	{
		yield return new WaitForSeconds(0.4f);
		for (int i = 0; i < spatter.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			float randy = Random.Range(0f, 2f);
			spatter[i].transform.position = Mouth.transform.position;
			// Each spatter is moved to the mouth, pointed at the player and launched at 15 units
			// per second, 0.1 s apart after a 0.4 s delay.
			spatter[i].transform.LookAt(PlayerBox.transform);
			spatter[i].GetComponent<Rigidbody>().WakeUp();
			spatter[i].GetComponent<Rigidbody>().isKinematic = false;
			spatter[i].GetComponent<Rigidbody>().velocity = spatter[i].transform.forward * 15f;
		}
	}

	public IEnumerator SpitNymphs ()
	{
		bool okToSpawn = true;
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < ObjectsToSpew.Length; i++)
		{
			yield return new WaitForSeconds(0.2f);
			float randy = Random.Range(0f, 1f);
			// Only nymphs whose canISpawn returns true are launched.
			if (((CadaverNymph)ObjectsToSpew[i].GetComponent(typeof(CadaverNymph))).canISpawn() == okToSpawn)
			{
				((CadaverNymph)ObjectsToSpew[i].GetComponent(typeof(CadaverNymph))).SpitMe();
				// Switching kinematic on and off clears any velocity left from an earlier launch
				// before the nymph is put back at the mouth.
				ObjectsToSpew[i].GetComponent<Rigidbody>().isKinematic = false;
				ObjectsToSpew[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				ObjectsToSpew[i].transform.rotation = Quaternion.identity;
				ObjectsToSpew[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
				ObjectsToSpew[i].GetComponent<Rigidbody>().isKinematic = true;
				ObjectsToSpew[i].transform.position = Mouth.transform.position;
				ObjectsToSpew[i].GetComponent<Rigidbody>().WakeUp();
				ObjectsToSpew[i].GetComponent<Rigidbody>().isKinematic = false;
				// Moves the nymph back on z by a random 0 to 1 unit, so nymphs launched together
				// do not all start at the same point.
				ObjectsToSpew[i].transform.position = new Vector3(Mouth.gameObject.transform.position.x, Mouth.gameObject.transform.position.y, Mouth.gameObject.transform.position.z - randy);
				ObjectsToSpew[i].GetComponent<Rigidbody>().AddExplosionForce(1f, ObjectsToSpew[i].transform.position, 1f, 1f);
			}
		}
	}

	public IEnumerator Spitting ()
	{
		if (!isHurt)
		{
			GetComponent<AudioSource>().PlayOneShot(SpewSfx);
			GetComponent<Animation>().Play("cq_SpitEggs");
			// These run beside the animation. CoolOff stops all routines, so any spit not yet
			// launched when the animation ends is skipped.
			StartCoroutine(SpitJuice());
			StartCoroutine(SpitNymphs());
			yield return new WaitForSeconds(GetComponent<Animation>()["cq_SpitEggs"].length);
			Debug.Log("CQ Spitting");
			cqState = CQIState.CoolOff;
			working = false;
		}
	}

	public IEnumerator Stinging ()
	{
		if (!isHurt)
		{
			GetComponent<AudioSource>().PlayOneShot(CenterStab);
			GetComponent<Animation>().Play("cq_Sting");
			yield return new WaitForSeconds(GetComponent<Animation>()["cq_Sting"].length);
			Debug.Log("CQ Stinging");
			cqState = CQIState.CoolOff;
			working = false;
		}
	}

	public IEnumerator shake (float waittime)
	{
		yield return new WaitForSeconds(waittime);
		((shakeCam)GameCamera.GetComponent(typeof(shakeCam))).Shake(0.1f, 0.04f);
	}

	public IEnumerator ActivateHitBox (float delay)
	{
		yield return new WaitForSeconds(delay);
		HitBoxActive = true;
	}

	public IEnumerator disableGun (float delay, float waitUntil)
	{
		yield return new WaitForSeconds(delay);
		((Gun)GameCamera.GetComponent(typeof(Gun))).ToggleOff();
		yield return new WaitForSeconds(waitUntil);
		((Gun)GameCamera.GetComponent(typeof(Gun))).ToggleOn();
	}

	public IEnumerator Stomping ()
	{
		if (!isHurt)
		{
			// In time after the stomp starts, the shake comes at 0.2 s and the hit box opens at
			// 0.3 s. The gun goes off at 0.8 s and comes back 0.5 s later.
			StartCoroutine(ActivateHitBox(0.3f));
			StartCoroutine(shake(0.2f));
			StartCoroutine(disableGun(0.8f, 0.5f));
			GetComponent<AudioSource>().PlayOneShot(StopSfx);
			GetComponent<Animation>().Play("cq_superStomp");
			yield return new WaitForSeconds(GetComponent<Animation>()["cq_superStomp"].length);
			Debug.Log("CQ Stomping");
			HitBoxActive = false;
			cqState = CQIState.CoolOff;
			working = false;
		}
	}

	public IEnumerator isDying ()
	{
		((WhiteGlow)GameCamera.GetComponent(typeof(WhiteGlow))).enabled = false;
		GetComponent<AudioSource>().PlayOneShot(deathSfx);
		StartCoroutine(SpitJuice());
		StartCoroutine(shake(1.2f));
		GetComponent<Animation>().Play("cq_death");
		yield return new WaitForSeconds(GetComponent<Animation>()["cq_death"].length);
		// isDead never clears working, so the state machine stops for good once it has run.
		cqState = CQIState.IsDead;
		working = false;
	}

	public IEnumerator isDead ()
	{
		GetComponent<AudioSource>().PlayOneShot(clearSfx);
		yield return new WaitForSeconds(2f);
		((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
		// Sets the checkpoint that the wider game reads after the boss is cleared.
		GGF.CheckPoint = NextCheckPoint;
	}

	public void Update ()
	{
		if (!working)
		{
			working = true;
			switch (cqState)
			{
			case CQIState.Spitting:
				StartCoroutine("Spitting");
				break;
			case CQIState.Stomping:
				StartCoroutine("Stomping");
				break;
			case CQIState.MoveTo:
				StartCoroutine("moveTo");
				break;
			case CQIState.Idle:
				StartCoroutine("Idle");
				break;
			case CQIState.IsDying:
				StartCoroutine("isDying");
				break;
			case CQIState.Stinging:
				StartCoroutine("Stinging");
				break;
			case CQIState.isHurt:
				// Stops the current attack and its timers so the hurt reaction replaces them at
				// once.
				StopAllCoroutines();
				StartCoroutine("IsHurt");
				break;
			case CQIState.IsDead:
				StartCoroutine(isDead());
				Debug.Log("  CQ State IsDead fired off");
				break;
			case CQIState.Hiding:
				break;
			case CQIState.CoolOff:
				// Removes leftover spit and timer routines, then StopIt goes back to Idle and
				// clears working.
				StopAllCoroutines();
				StopIt();
				break;
			case CQIState.DoNothing:
				break;
			}
		}
	}

	public void Main ()
	{
	}
}
