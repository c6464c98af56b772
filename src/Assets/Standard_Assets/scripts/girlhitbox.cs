/*
 * When something tagged BulletX2 collides with this object, starts the playerAltHurt coroutine of
 * the playerHitBox on obj with the arguments 1, false and 1.
 */
using System;
using UnityEngine;

[Serializable]
public class girlhitbox : MonoBehaviour
{
	public Transform obj;

	public Transform girl;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (theCollision.gameObject.tag == "BulletX2")
			StartCoroutine(((playerHitBox)obj.gameObject.GetComponent(typeof(playerHitBox))).playerAltHurt(1f, false, 1));
	}
}
