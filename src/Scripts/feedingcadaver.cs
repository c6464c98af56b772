/*
 * Drives a physics-backed enemy that idles on an animation, can be teleported to a spawn point and
 * can walk toward an end point each frame. The respawn methods reset its state, Update calls
 * moveTo only while Alive and move are both set, and moveTo can loop back through respawnAtEnd
 * when respawns is true. A bullet or explosion hit clears Alive once and hands the body to physics
 * through die.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class feedingcadaver : MonoBehaviour
{
	public string idleAction;

	public AudioClip dieSfx;

	public string deathAnimation;

	public Transform SpawnPoint;

	private Vector3 spawnPos;

	private Quaternion spawnRot;

	private Transform endpoint;

	private Transform TargetWaypoint;

	public int mySpeed;

	public object respawns;

	public bool move;

	public bool Alive;

	public feedingcadaver()
	{
		idleAction = "eating";
		deathAnimation = "death01";
		mySpeed = 2;
		Alive = true;
	}

	public virtual void respawn(Transform spawnPoint)
	{
		Alive = true;
		// Velocity is cleared while the body is briefly non-kinematic, then it is made kinematic
		// again so it stays put until die releases it.
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = true;
		transform.position = spawnPoint.transform.position;
		transform.rotation = spawnPoint.transform.rotation;
		GetComponent<Animation>().Play(idleAction);
	}

	public virtual void respawnEating(Transform spawnPoint)
	{
		// Unlike respawn, this also cancels running coroutines and turns gravity off before
		// teleporting.
		StopAllCoroutines();
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = true;
		Alive = true;
		transform.position = spawnPoint.transform.position;
		transform.rotation = spawnPoint.transform.rotation;
		GetComponent<Animation>().Play("eating");
	}

	public virtual void respawnAndMove(Transform spawnPoint2, Transform endPoint, bool rewspawn)
	{
		GetComponent<Animation>().Play("walk");
		Alive = true;
		// Stored as an object and read back through RuntimeServices.ToBool in moveTo; true makes
		// the walk repeat from SpawnPoint.
		respawns = rewspawn;
		SpawnPoint = spawnPoint2;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = true;
		transform.position = SpawnPoint.transform.position;
		endpoint = endPoint;
		TargetWaypoint = endpoint;
		move = true;
	}

	public virtual void respawnAtEnd()
	{
		Alive = true;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = true;
		// Relies on SpawnPoint having been set, as respawnAndMove does.
		transform.position = SpawnPoint.transform.position;
		transform.rotation = SpawnPoint.transform.rotation;
		GetComponent<Animation>().Play(idleAction);
		move = true;
	}

	public virtual void lookAtPlayer()
	{
		Vector3 vector = endpoint.position - transform.position;
		// Zeroing y keeps the turn to yaw only.
		vector.y = 0;
		Quaternion quaternion = Quaternion.LookRotation(vector);
		transform.rotation = quaternion;
	}

	public virtual void moveTo()
	{
		float distance = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		if (!(distance <= 0.1f))
		{
			// The Lerp fraction is deltaTime*mySpeed/distance, so each frame covers about
			// mySpeed*deltaTime units: at distance 4, speed 2 and deltaTime 0.02, t is 0.01 and
			// the step is 0.04 units.
			transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed / distance);
			lookAtPlayer();
		}
		else
		{
			// Within 0.1 units the walk ends; with respawns set, respawnAtEnd teleports back and
			// sets move again.
			GetComponent<Animation>().Play("eating");
			move = false;
			if (RuntimeServices.ToBool(respawns))
			{
				respawnAtEnd();
			}
		}
	}

	public virtual void Start()
	{
		spawnPos = transform.position;
		GetComponent<Animation>().Play(idleAction);
	}

	public virtual void die()
	{
		GetComponent<Rigidbody>().isKinematic = false;
		// Turning isKinematic off lets physics move the body while the death animation plays.
		GetComponent<Animation>().Play(deathAnimation);
		GetComponent<AudioSource>().PlayOneShot(dieSfx);
	}

	public virtual void Update()
	{
		if (Alive && move)
		{
			moveTo();
		}
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "EXPLODER")
		{
			// The Alive check keeps die from running twice.
			if (Alive)
			{
				Alive = false;
				die();
			}

		}
	}
}
