/*
 * Once the Player enters, sends each Worker running from SpawnPoint toward the EndPoints entry at
 * the same index. With spawnOnce, all workers go at once. Otherwise Update starts a CountUp
 * coroutine every frame while triggered; it ticks a one-second counter and, every spawnEvery
 * seconds, sends the workers out one by one, 1.4 seconds apart, until totalspawned reaches
 * SpawnUntil.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class dummyworkerspawn : MonoBehaviour
{
	public GameObject[] Worker;

	public GameObject SpawnPoint;

	public Transform[] EndPoints;

	public bool spawnOnce;

	public int spawnEvery;

	public int sec;

	public float timer;

	public int SpawnUntil;

	int totalspawned;

	public bool triggered;

	bool triggered2;

	public dummyworkerspawn()
	{
		spawnEvery = 4;
		SpawnUntil = 6;
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator CountUp()
	{
		// Clearing triggered stops Update from starting more coroutines, but batches already
		// running still finish.
		if (totalspawned >= SpawnUntil)
			triggered = false;
		timer += Time.deltaTime;
		if (!(timer < 1f))
		{
			sec++;
			timer = 0;
			// With the default of 4, the first batch starts four seconds after entry.
			if (sec == spawnEvery)
			{
				int i = 0;
				while (i < Worker.Length)
				{
					((MineWorkerNPC)Worker[i].GetComponent(typeof(MineWorkerNPC))).runAway(SpawnPoint, EndPoints[i]);
					yield return new WaitForSeconds(1.4f);
					totalspawned++;
					i++;
				}
				sec = 0;
			}
		}
	}

	public virtual void spawnONCE()
	{
		for (int i = 0; i < Worker.Length; i++)
			((MineWorkerNPC)Worker[i].GetComponent(typeof(MineWorkerNPC))).runAway(SpawnPoint, EndPoints[i]);
	}

	public virtual void Update()
	{
		if (!spawnOnce && triggered)
			StartCoroutine(CountUp());
	}

	public virtual void OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "Player" && !triggered)
		{
			if (spawnOnce)
				spawnONCE();
			triggered = true;
		}
	}
}
