/*
 * Once the Player enters, waits switchTime seconds (default 5). It then respawns the
 * feedingcadaver at cadaverspawn, moves Npc to workerspawn and plays Npc's death_bycadaver
 * animation.
 */
using System;
using UnityEngine;

[Serializable]
public class scene3helper : MonoBehaviour
{
	public float switchTime;

	public float timer;

	public bool triggered;

	public GameObject Cadaver;

	public GameObject Npc;

	public Transform cadaverspawn;

	public Transform workerspawn;

	public scene3helper()
	{
		switchTime = 5f;
	}

	public virtual void Start()
	{
	}

	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		if (!(timer < switchTime))
		{
			((feedingcadaver)Cadaver.GetComponent(typeof(feedingcadaver))).respawnEating(cadaverspawn);
			Npc.transform.position = workerspawn.position;
			StartCoroutine(((MineWorkerNPC)Npc.GetComponent(typeof(MineWorkerNPC))).playAnimations("death_bycadaver"));
			// Clearing triggered and timer lets a later Player entry run the sequence again.
			triggered = false;
			timer = 0;
		}
	}

	public virtual void Update()
	{
		if (triggered)
			CountUp();
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player" && !triggered)
			triggered = true;
	}
}
