/*
 * Keeps an object kinematic until a player bullet or explosion hits it. It is then pushed around
 * by a random force while venting particles, and it explodes after a short countdown. The
 * explosion retags it EXPLODER and briefly enlarges its box collider, so nearby hit boxes and
 * break boxes it touches are set off in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HighPressureHitBox : MonoBehaviour
{
	public ParticleSystem particle;

	public float forcetoAdd = 2f;

	public GameObject ParticleExploder;

	public bool NoShake;

	public int explodetime = 3;

	public bool isActive;

	public Vector3 randomly;

	public AudioClip hitSfx;

	public AudioClip explodesfx;

	public BoxCollider boxCollider;

	public int secs;

	public bool triggered;

	public HighPressureHitBox()
	{
		forcetoAdd = 2f;
		explodetime = 3;
	}

	public virtual void Start()
	{
		particle.GetComponent<ParticleSystem>().enableEmission = false;
		GetComponent<Rigidbody>().isKinematic = true;
	}

	public virtual void Countdown()
	{
		// A new push vector is drawn each tick, each axis between 1.6 and 3, and Update applies it
		// every frame while active.
		randomly = new Vector3(UnityEngine.Random.Range(1.6f, 3f), UnityEngine.Random.Range(1.6f, 3f), UnityEngine.Random.Range(1.6f, 3f));
		// Countdown repeats every second from the hit. With explodetime 3 it ticks at 0, 1 and 2
		// s, so the explosion starts about 2 s after the hit, and the next tick cancels the
		// repeat.
		if (!isActive)
		{
			CancelInvoke("Countdown");
		}
		secs++;
		if (secs == explodetime)
		{
			isActive = false;
			StartCoroutine_Auto(explode());
		}
	}

	public virtual IEnumerator explode()
	{
		GetComponent<AudioSource>().PlayOneShot(explodesfx);
		gameObject.tag = "EXPLODER";
		particle.GetComponent<ParticleSystem>().enableEmission = false;
		particle.GetComponent<ParticleSystem>().Stop();
		gameObject.GetComponent<Renderer>().enabled = false;
		ParticleExploder.GetComponent<ParticleEmitter>().Emit();
		// The collider grows to 5.1 units for 0.4 s to reach neighbours, then shrinks to 0.1.
		boxCollider.size = new Vector3(5.1f, 5.1f, 5.1f);
		yield return new WaitForSeconds(0.4f);
		boxCollider.size = new Vector3(0.1f, 0.1f, 0.1f);
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		yield return new WaitForSeconds(0.4f);
	}

	public virtual void Update()
	{
		if (isActive)
		{
			gameObject.GetComponent<Rigidbody>().AddForce(randomly);
		}
	}

	public virtual void OnCollisionEnter(Collision theCollider)
	{
		if (theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
		{
			// Only the first hit counts.
			if (!triggered)
			{
				gameObject.GetComponent<Rigidbody>().isKinematic = false;
				triggered = true;
				isActive = true;
				GetComponent<AudioSource>().PlayOneShot(hitSfx);
				InvokeRepeating("Countdown", (float)0, 1f);
				particle.GetComponent<ParticleSystem>().Play();
				particle.GetComponent<ParticleSystem>().enableEmission = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
