/*
 * Explodable set of pieces. Start records each child of gibContainer and its starting local
 * position. splat puts every piece not named "muzzle" back at its recorded local position and
 * rotation, clears its velocities and pushes it with an explosion force from a point 1.5 units up.
 * An optional sound, particle burst and muzzle flash play first. Because the pose is restored on
 * each call, splat can be repeated.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Gibs : MonoBehaviour
{
	public bool isGlass;
	public bool active;
	public AudioClip SplatSfx;
	public float explosionRadius = 3f;
	public float explosionPower = 10f;
	public GameObject[] gibPieces;
	public Transform gibContainer;
	public Vector3[] gibPositions;
	public GameObject muzzleFlash;
	public bool noGavity;
	public GameObject ExploderParticle;
	public bool bypassSFX;
	public bool splatting;
	public virtual void Start() //Perform any setup the script needs at the scene start. Called once
	{
		// Both arrays are sized before enumeration, and the x check below keeps writes inside
		// them.
		gibPieces = new GameObject[gibContainer.GetChildCount()];
		gibPositions = new Vector3[gibContainer.GetChildCount()];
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
				gibPositions[x] = gibPieces[x].gameObject.transform.localPosition;
				x++;
			}
		}
	}

	public virtual void splat()
	{
		// Re-entry guard; the flag is cleared again at the end of this same call.
		if(splatting)
		{
			return;
		}
		splatting = true;
		if(!bypassSFX)
		{
			GetComponent<AudioSource>().PlayOneShot(SplatSfx);
		}
		if(ExploderParticle != null)
		{
			ExploderParticle.GetComponent<ParticleEmitter>().Emit();
		}
		if(muzzleFlash != null)
		{
			((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
		}
		for(int i = 0; i < gibPieces.Length; i++)
		{
			// Pieces named "muzzle" are left where they are and get no force.
			if(gibPieces[i].gameObject.name != "muzzle")
			{
				gibPieces[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
				gibPieces[i].gameObject.GetComponent<Rigidbody>().useGravity = false;
				gibPieces[i].gameObject.transform.localPosition = gibPositions[i];
				gibPieces[i].gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				gibPieces[i].gameObject.transform.rotation = Quaternion.identity;
				gibPieces[i].gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				// With noGavity set, gravity stays off and the pieces drift after the push.
				if(!noGavity)
				{
					gibPieces[i].gameObject.GetComponent<Rigidbody>().useGravity = true;
				}
				gibPieces[i].gameObject.GetComponent<Rigidbody>().isKinematic = true;
				gibPieces[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
				if(isGlass)
				{
					// Glass gives each shard its own explosion centre 1.5 units above itself,
					// instead of the shared centre above this object used below.
					gibPieces[i].GetComponent<Rigidbody>().AddExplosionForce(explosionPower, new Vector3(gibPieces[i].gameObject.transform.position.x, (gibPieces[i].gameObject.transform.position.y + 1.5f), gibPieces[i].gameObject.transform.position.z), explosionRadius, 25.1f);
				}
				else
				{
					gibPieces[i].GetComponent<Rigidbody>().AddExplosionForce(explosionPower, new Vector3(transform.position.x, (transform.position.y + 1.5f), transform.position.z), explosionRadius, 25.1f);
				}
			}
		}
		splatting = false;
	}

	public virtual void Main()
	{
	}
}
