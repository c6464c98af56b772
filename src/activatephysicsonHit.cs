/*
 * On the first collision with an Enemy-tagged object, switches this body from kinematic to
 * simulated and plays bangSfx; the trigger flag keeps later hits from repeating it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;


[Serializable]
public class activatephysicsonHit : MonoBehaviour
{
	public AudioClip bangSfx;

	public bool trigger;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (theCollision.gameObject.tag == "Enemy" && !trigger)
		{
			trigger = true;
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<AudioSource>().PlayOneShot(bangSfx);
		}
	}

	public virtual void Main()
	{
	}
}
