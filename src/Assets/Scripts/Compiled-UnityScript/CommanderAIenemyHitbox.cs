/*
 * When something tagged "PBullet" or "Player" hits this object, it calls explode on the
 * commanderCloneAI component of the object assigned in obj.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CommanderAIenemyHitbox : MonoBehaviour
{
	/// <summary>
	/// Must be set and must have a commanderCloneAI component, or the collision handler fails.
	/// </summary>
	public Transform obj;

	public int deathType;

	public CommanderAIenemyHitbox()
	{
		deathType = 2;
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "Player")
		{
			((commanderCloneAI)obj.gameObject.GetComponent(typeof(commanderCloneAI))).explode();
		}
	}

	public virtual void Main()
	{
	}
}
