/*
 * Breaks this object on the first hit by a PBullet or EXPLODER, whether the hit arrives as a
 * collision or through a trigger. Both handlers run the same steps under one triggered flag, so
 * only the first hit counts.
 */
using System;
using UnityEngine;

[Serializable]
public class glassrailings : MonoBehaviour
{
	public GameObject overlay;

	public AudioClip overlaySFX;

	public bool triggered;

	public GameObject Gib;

	public glassrailings()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void OnCollisionEnter(Collision theCollider)
	{
		if (theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
			if (!triggered)
			{
				// Disabling this collider first stops further collision and trigger events from
				// this object.
				gameObject.GetComponent<Collider>().enabled = false;
				triggered = true;
				// Gib is moved here before splat so that the effect appears at the railing's
				// position.
				Gib.transform.position = transform.position;
				((Gibs)Gib.gameObject.GetComponent(typeof(Gibs))).splat();
				overlay.GetComponent<Renderer>().enabled = false;
				GetComponent<AudioSource>().PlayOneShot(overlaySFX);
			}
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
			if (!triggered)
			{
				gameObject.GetComponent<Collider>().enabled = false;
				triggered = true;
				Gib.transform.position = transform.position;
				((Gibs)Gib.gameObject.GetComponent(typeof(Gibs))).splat();
				overlay.GetComponent<Renderer>().enabled = false;
				GetComponent<AudioSource>().PlayOneShot(overlaySFX);
			}
	}
}
