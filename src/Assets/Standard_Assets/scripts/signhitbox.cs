/*
 * Gives a sign two independent effects. The first PBullet or EXPLODER hit, by collision or
 * trigger, shows the hidden overlay and plays overlaySFX, with both handlers sharing one triggered
 * flag. Separately, swapMaterial, called from swapsignmaterial, starts a timer that replaces this
 * object's material with materialToSwap after switchTime seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class signhitbox : MonoBehaviour
{
	public GameObject overlay;

	public AudioClip overlaySFX;

	public Material materialToSwap;

	public float switchTime;

	public float timer;

	public bool triggered;

	public bool swapmaterial;

	public signhitbox()
	{
		switchTime = 5f;
	}

	public virtual void Start()
	{
		overlay.GetComponent<Renderer>().enabled = false;
	}

	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		if (!(timer < switchTime))
		{
			gameObject.GetComponent<Renderer>().material = materialToSwap;
			// Clearing the flag stops the timer, so the swap happens once per swapMaterial call,
			// and timer is reset for the next call.
			swapmaterial = false;
			timer = 0;
		}
	}

	public virtual void swapMaterial()
	{
		swapmaterial = true;
	}

	public virtual void Update()
	{
		if (swapmaterial)
			CountUp();
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
			if (!triggered)
			{
				triggered = true;
				overlay.GetComponent<Renderer>().enabled = true;
				GetComponent<AudioSource>().PlayOneShot(overlaySFX);
			}
	}

	public virtual void OnCollisionEnter(Collision theCollider)
	{
		if (theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
			if (!triggered)
			{
				triggered = true;
				overlay.GetComponent<Renderer>().enabled = true;
				GetComponent<AudioSource>().PlayOneShot(overlaySFX);
			}
	}
}
