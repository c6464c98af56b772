/*
 * Each time the Player enters while the XtermaAI on xterma is alive, sets the StopAndPopPath on
 * the object tagged Dolly to waypoint setWaypointTo (default 1).
 */
using System;
using UnityEngine;

[Serializable]
public class switchPoint : MonoBehaviour
{
	public GameObject Dolly;

	public int setWaypointTo;

	public GameObject xterma;

	public switchPoint()
	{
		setWaypointTo = 1;
	}

	public virtual void Start()
	{
		// Looked up once at start, so a Dolly-tagged object must exist by then.
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player" && ((XtermaAI)xterma.GetComponent(typeof(XtermaAI))).isAlive())
			((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).SetWayPoint(setWaypointTo);
	}
}
