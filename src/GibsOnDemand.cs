/*
 * Gibs that fire once on a timer or on demand. Start collects the children of gibContainer. Update
 * counts whole seconds through CountUp until sec reaches FireAt. When FireOnTimer is set at that
 * moment, it calls splat at SplatPoint. splat moves this object to the target, stacks every piece
 * not named "muzzle" on that point and blows them apart from one unit below it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class GibsOnDemand : MonoBehaviour
{
	public bool active;
	public AudioClip SplatSfx;
	private float explosionRadius = 475f;
	private float explosionPower = 475f;
	public GameObject[] gibPieces;
	public Transform gibContainer;
	/// <summary>
	/// Holds the same GameObjects as gibPieces, not positions.
	/// </summary>
	public GameObject[] gibPositions;
	public GameObject muzzleFlash;
	public Transform SplatPoint;
	public int sec;
	public float timer;
	public bool FireOnTimer;
	public int FireAt = 30;
	public virtual void Start() //Perform any setup the script needs at the scene start. Called once
	{
		gibPieces = new GameObject[gibContainer.GetChildCount()];
		gibPositions = new GameObject[gibContainer.GetChildCount()];
		int x = 0;
		System.Collections.IEnumerator enumerator1;
		enumerator1 = UnityRuntimeServices.GetEnumerator(gibContainer);
		while(enumerator1.MoveNext())
		{
			Transform child;
			child = ((Transform)RuntimeServices.Coerce(enumerator1.Current, typeof(Transform)));
			if(x < gibContainer.GetChildCount())
			{
				gibPieces[x] = child.gameObject;
				UnityRuntimeServices.Update(enumerator1, child);
				gibPositions[x] = gibPieces[x].gameObject;
				x++;
			}
		}
	}

	public virtual void Update() //Update is called once per frame- keep all code in here to a minimum
	{
		if(sec == FireAt && FireOnTimer)
		{
			splat(SplatPoint);
			// sec stops rising at FireAt, so without clearing this flag splat would run on every
			// frame.
			FireOnTimer = false;
		}
		if(sec < FireAt)
		{
			CountUp();
		}
	}

	public virtual void CountUp()
	{
		// Example: at 60 frames per second, timer passes 1 after about 60 frames, sec goes up by
		// one and the leftover fraction is discarded; with FireAt 30 the splat comes after roughly
		// 30 seconds.
		timer += Time.deltaTime;
		if(!(timer < 1))
		{
			sec++;
			timer = 0;
		}
	}

	public virtual void splat(Transform moveTo)
	{
		GetComponent<AudioSource>().PlayOneShot(SplatSfx);
		((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
		transform.position = new Vector3(moveTo.position.x, moveTo.position.y, moveTo.position.z);
		int i;
		for(i = 0; i < gibPieces.Length; i++)
		{
			if(gibPieces[i].gameObject.name != "muzzle")
			{
				gibPieces[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
				// Every piece starts at the same world point, and the shared explosion centre
				// spreads them apart.
				gibPieces[i].gameObject.transform.position = transform.position;
				gibPieces[i].gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				gibPieces[i].gameObject.transform.rotation = Quaternion.identity;
				gibPieces[i].gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				gibPieces[i].gameObject.GetComponent<Rigidbody>().isKinematic = true;
				gibPieces[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
				gibPieces[i].GetComponent<Rigidbody>().AddExplosionForce(explosionPower, new Vector3(moveTo.position.x, (moveTo.position.y - 1), moveTo.position.z), explosionRadius, 1.1f);
			}
		}
	}

	public virtual void Main()
	{
	}
}
