/*
 * Breaks an item the first time a player bullet or explosion hits it. The item hides, stops
 * colliding and freezes, and the object found by tag tagg moves to its spot and plays splat. Every
 * box using the same tag shares that one found object.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemBreakBox : MonoBehaviour
{
	public GameObject BreakBox;

	public string tagg = "smokebarrel";

	public bool triggered;

	public ItemBreakBox()
	{
		tagg = "smokebarrel";
	}

	public virtual void Start()
	{
		BreakBox = GameObject.FindGameObjectWithTag(tagg);
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision theCollider)
	{
		if (theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
		{
			if (!triggered)
			{
				triggered = true;
				Debug.Log("Item that his me was " + theCollider.gameObject.name);
				gameObject.GetComponent<Renderer>().enabled = false;
				gameObject.GetComponent<Collider>().enabled = false;
				gameObject.GetComponent<Rigidbody>().isKinematic = true;
				BreakBox.transform.position = gameObject.transform.position;
				((ItemBox)BreakBox.GetComponent(typeof(ItemBox))).splat();
			}
		}
	}

	public virtual void Main()
	{
	}
}
