/*
 * Spawns each Nymph at the SpawnPoints entry with the same index the first time the player enters
 * the trigger, so SpawnPoints needs at least as many entries as Nymphs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class XBeeSpawner : MonoBehaviour
{
	public GameObject[] SpawnPoints;
	public GameObject[] Nymphs;
	public bool triggered;
	public bool dontHatch;
	public float spawnPause = 0.1f;

	public virtual void Start()
	{
	}

	public virtual IEnumerator spawn()
	{
		for (var x = 0; x < Nymphs.Length; x++)
		{
			// Non-hatching spawns happen all in one frame; hatching spawns wait spawnPause between
			// each.
			if (dontHatch)
			{
				((xBEEAI)Nymphs[x].GetComponent(typeof(xBEEAI))).ReSpawnNoHatch(SpawnPoints[x].transform);
			}
			else
			{
				((xBEEAI)Nymphs[x].GetComponent(typeof(xBEEAI))).ReSpawnAtPoint(SpawnPoints[x].transform);
				yield return new WaitForSeconds(spawnPause);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player")
		{
			Debug.Log("triggered Nymph Spawn");
			if (!triggered)
			{
				StartCoroutine(spawn());
				// Set after starting the coroutine, so later entries only log.
				triggered = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
