/*
 * Trigger volume with two roles: as a hit box it kills a FireSpitter on the first player bullet,
 * and as a spawn zone it resets that FireSpitter at SpawnPoint whenever the player enters.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class firespitterHitSpawn : MonoBehaviour
{
	public bool SpawnOrHitBox;

	public Transform SpawnPoint;

	public GameObject Firespitter;

	public bool Triggered;

	public firespitterHitSpawn()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (!SpawnOrHitBox)
		{
			if (theCollider.gameObject.tag == "PBullet" && !Triggered)
			{
				// Triggered is never cleared here, so later bullets are ignored.
				Triggered = true;
				((FireSpitter)Firespitter.GetComponent(typeof(FireSpitter))).death(50);
				gameObject.GetComponent<Renderer>().enabled = false;
			}

		}
		else
		{
			if (theCollider.gameObject.tag == "Player")
			{
				((FireSpitter)Firespitter.GetComponent(typeof(FireSpitter))).resetEnemy(SpawnPoint);
			}

		}
	}
}
