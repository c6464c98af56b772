/*
 * Relays hits to the NPC on Obj. Every PBullet collision starts its Die coroutine with type
 * (default 1). If isSpawner is set, the first Player entry calls Spawn at SpawnPoint.
 */
using System;
using UnityEngine;

[Serializable]
public class npchitbox : MonoBehaviour
{
	public int type;

	public GameObject Obj;

	public Transform SpawnPoint;

	public bool Triggered;

	public bool isSpawner;

	public npchitbox()
	{
		type = 1;
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		// There is no triggered check here, so each bullet collision starts another Die.
		if (theCollision.gameObject.tag == "PBullet")
			StartCoroutine(((NPC)Obj.GetComponent(typeof(NPC))).Die(type));
	}

	public virtual void OnTriggerEnter(Collider theCollision)
	{
		if (isSpawner && theCollision.gameObject.tag == "Player" && !Triggered)
		{
			Triggered = true;
			((NPC)Obj.GetComponent(typeof(NPC))).Spawn(SpawnPoint);
		}
	}
}
