/*
 * Pools this transform's child objects as impact effects and reuses them in turn. Start finds the
 * "hitbox" object and gathers the children; show then places the next one near a given position,
 * aims it at the hit box and fires it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class impactManager : MonoBehaviour
{
	private GameObject[] bImpacts;

	public int totalImpacts;

	private int nextImpact;

	public int currentImpact;

	private GameObject hitBox;

	public AudioClip[] ImpactSfx;

	public AudioClip ObjectImpactSFX;

	public impactManager()
	{
	}

	public virtual void show(Transform startPosition)
	{
		// Wrapping to zero makes the pool circular; with 3 children, the fourth call reuses child
		// 0.
		if (currentImpact == totalImpacts)
		{
			currentImpact = 0;
		}

		if (currentImpact < totalImpacts)
		{
			// The effect is placed one unit toward negative z from the given position.
			bImpacts[currentImpact].transform.position = new Vector3(startPosition.transform.position.x, startPosition.transform.position.y, startPosition.transform.position.z - 1);
			bImpacts[currentImpact].transform.rotation = Quaternion.identity;
			bImpacts[currentImpact].transform.LookAt(hitBox.transform);
			((muzzleflash)bImpacts[currentImpact].GetComponent(typeof(muzzleflash))).fireOnce();
			// The sound is matched to the pool index, so it plays only when ImpactSfx has a clip
			// at that index.
			if (ImpactSfx != null && currentImpact < ImpactSfx.Length)
			{
				GetComponent<AudioSource>().PlayOneShot(ImpactSfx[currentImpact]);
			}

			currentImpact++;
		}
	}

	public virtual void Start()
	{
		hitBox = GameObject.Find("hitbox");
		totalImpacts = transform.GetChildCount();
		bImpacts = new GameObject[totalImpacts];
		int num = 0;
		Transform child;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			if (!(item is Transform))
			{
				item = RuntimeServices.Coerce(item, typeof(Transform));
			}
			child = (Transform)item;
			// The bound keeps the loop from writing past the array sized from the child count.
			if (num < totalImpacts)
			{
				bImpacts[num] = child.gameObject;
				UnityRuntimeServices.Update(enumerator, child);
				num++;
			}
		}
	}

	public virtual void Update()
	{
	}
}
