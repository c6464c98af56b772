/*
 * Hides an on-screen object at start. On the first PBullet that enters this trigger, it plays a
 * sound, shows that object and releases every box in Boxes to fall under physics.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityOnHit : MonoBehaviour
{
	public GameObject[] Boxes;

	public AudioClip sfx;

	public GameObject OnScreen;

	public bool triggered;

	public GravityOnHit()
	{
	}

	public virtual void Start()
	{
		OnScreen.GetComponent<Renderer>().enabled = false;
	}

	public virtual void DropBoxes()
	{
		for (int i = 0; i < Boxes.Length; i++)
		{
			Boxes[i].GetComponent<Rigidbody>().isKinematic = false;
			Boxes[i].GetComponent<Rigidbody>().useGravity = false;
			Boxes[i].GetComponent<Rigidbody>().useGravity = true;
		}
	}

	public virtual void OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "PBullet" && !triggered)
		{
			// Set before the effects so that a later bullet entering the trigger does nothing.
			triggered = true;
			GetComponent<AudioSource>().PlayOneShot(sfx);
			OnScreen.GetComponent<Renderer>().enabled = true;
			DropBoxes();
		}
	}
}
