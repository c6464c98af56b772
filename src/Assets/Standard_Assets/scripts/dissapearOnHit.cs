/*
 * On the first Player entry, hides DisappearMe's renderer, or shows it when turnoff is false;
 * turnoff defaults to true.
 */
using System;
using UnityEngine;

[Serializable]
public class dissapearOnHit : MonoBehaviour
{
	public GameObject DisappearMe;

	public bool turnoff;

	public bool triggered;

	public dissapearOnHit()
	{
		turnoff = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player" && !triggered)
		{
			triggered = true;
			// The switch happens once, so leaving and re-entering has no effect.
			if (turnoff)
				DisappearMe.GetComponent<Renderer>().enabled = false;
			else
				DisappearMe.GetComponent<Renderer>().enabled = true;
		}
	}
}
