/*
 * On Player entry, Unity runs this handler as a coroutine that calls swapMaterial on each sign's
 * signhitbox, one second apart.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class swapsignmaterial : MonoBehaviour
{
	public GameObject[] signs;

	public bool triggered;

	public swapsignmaterial()
	{
	}

	public virtual IEnumerator OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "Player" && !triggered)
		{
			int i = 0;
			while (i < signs.Length)
			{
				((signhitbox)signs[i].GetComponent(typeof(signhitbox))).swapMaterial();
				yield return new UnityEngine.WaitForSeconds(1f);
				i++;
			}
			// Set only after the loop ends, so an entry during the loop starts another pass.
			triggered = true;
		}
	}
}
