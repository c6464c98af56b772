/*
 * Any collision with this object starts the headShot coroutine of the TerroristAI on obj.
 */
using System;
using UnityEngine;

[Serializable]
public class headShot : MonoBehaviour
{
	public Transform obj;

	public headShot()
	{
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		StartCoroutine(((TerroristAI)obj.gameObject.GetComponent(typeof(TerroristAI))).headShot());
	}
}
