/*
 * Breakable box. Start hides every piece and turns off its collider. A trigger hit from an object
 * tagged "PBullet" or "EXPLODER" starts breakme unless the box is unbreakable or already hit, and
 * with TriggerNext it also needs the dolly's GetPointLength to return 4. breakme hides the box,
 * scatters the pieces, can respawn the Nymph at the box and free Scene5RigidObject. It then waits
 * one second, optionally sets the GGF checkpoint and advances the dolly.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class HallowBox : MonoBehaviour
{
	public GameObject[] boxpieces;
	public bool isHit;
	public AudioClip explodeSfx;
	public GameObject box;
	public bool unbreakable;
	public bool TriggerNext;
	public GameObject Dolly;
	public bool SpawnNymph;
	public bool Scene5SpecialBox;
	public GameObject Scene5RigidObject;
	public GameObject Nymph;
	/// <summary>
	/// The value 999 means the GGF checkpoints are left unchanged.
	/// </summary>
	public int Checkpoint = 999;
	public virtual void Start() //Perform any setup the script needs at the scene start. Called once
	{
		if(TriggerNext)
		{
			// Looked up only when TriggerNext is set at start; otherwise Dolly keeps whatever the
			// inspector assigned.
			Dolly = GameObject.FindGameObjectWithTag("Dolly");
		}
		for(int i = 0; i < boxpieces.Length; i++)
		{
			boxpieces[i].GetComponent<Renderer>().enabled = false;
			boxpieces[i].GetComponent<Collider>().enabled = false;
		}
	}

	public virtual IEnumerator breakme()
	{
		if(!isHit)
		{
			isHit = true;
			if(SpawnNymph)
			{
				((CadaverNymph)Nymph.GetComponent(typeof(CadaverNymph))).ReSpawnAtPoint(gameObject.transform);
			}
			if(Scene5SpecialBox)
			{
				Scene5RigidObject.GetComponent<Rigidbody>().isKinematic = false;
			}
			box.GetComponent<Renderer>().enabled = false;
			GetComponent<AudioSource>().PlayOneShot(explodeSfx);
			// For each piece, the loop body turns on the collider. The increment clause then shows
			// the renderer, makes the body dynamic and applies a force from a point one unit left
			// of and below the box centre, before moving i on.
			for(int i = 0; i < boxpieces.Length; boxpieces[i].GetComponent<Renderer>().enabled = true, boxpieces[i].GetComponent<Rigidbody>().isKinematic = false, boxpieces[i].GetComponent<Rigidbody>().AddExplosionForce(10, new Vector3(transform.position.x - 1, transform.position.y - 1, transform.position.z), 3.5f, 4.1f), i++)
			{
				boxpieces[i].GetComponent<Collider>().enabled = true;
			}
			if(TriggerNext)
			{
				// Cleared before the wait, so a single box advances the path only once.
				TriggerNext = false;
				yield return new WaitForSeconds(1);
				if(Checkpoint != 999)
				{
					GGF.CheckPoint = Checkpoint;
					GGF.CurrentPoint = Checkpoint;
				}
				((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
			}
		}
		isHit = true;
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if(theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
		{
			if(!unbreakable && !isHit)
			{
				if(TriggerNext)
				{
					if(((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).GetPointLength() == 4)
					{
						StartCoroutine_Auto(breakme());
					}
				}
				if(!TriggerNext)
				{
					StartCoroutine_Auto(breakme());
				}
			}
		}
		return;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
