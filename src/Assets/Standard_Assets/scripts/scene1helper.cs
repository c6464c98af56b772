/*
 * Once the Player enters, Update starts a CountUp coroutine every frame while triggered. Each
 * coroutine advances a one-second counter, and when the counter reaches spawnEvery (default 7) the
 * Nymphs play out. Without movePointtoo, each Nymph's Scene1 is called with its index, 1.4 seconds
 * apart; with it, only the first Nymph's Scene2 coroutine runs, at SpawnPoint.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scene1helper : MonoBehaviour
{
	public GameObject[] Nymphs;

	public Transform SpawnPoint;

	public GameObject[] EndPoints;

	public int spawnEvery;

	public int sec;

	public float timer;

	public int SpawnUntil;

	int totalspawned;

	public bool triggered;

	public bool movePointtoo;

	public scene1helper()
	{
		spawnEvery = 7;
		SpawnUntil = 1;
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator CountUp()
	{
		int i = default(int);
		// Once totalspawned reaches SpawnUntil (default 1), triggered clears and Update stops
		// starting coroutines.
		if (totalspawned >= SpawnUntil)
			triggered = false;
		timer += Time.deltaTime;
		if (!(timer < 1f))
		{
			sec++;
			timer = 0;
			if (sec == spawnEvery)
			{
				if (!movePointtoo)
				{
					i = 0;
					while (i < Nymphs.Length)
					{
						((NymphDummy)Nymphs[i].GetComponent(typeof(NymphDummy))).Scene1(i);
						yield return new WaitForSeconds(1.4f);
						totalspawned++;
						i++;
					}
				}
				else
				{
					// i is still 0 here, so Nymphs[0] is the one used.
					StartCoroutine(((NymphDummy)Nymphs[i].GetComponent(typeof(NymphDummy))).Scene2(SpawnPoint));
					totalspawned++;
				}
				sec = 0;
			}
		}
	}

	public virtual void Update()
	{
		if (triggered)
			StartCoroutine(CountUp());
	}

	public virtual void OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "Player" && !triggered)
			triggered = true;
	}
}
