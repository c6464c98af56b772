/*
 * On this object's first collision with a PBullet, makes its Rigidbody non-kinematic so that
 * physics takes over its motion.
 */
using System;
using UnityEngine;

[Serializable]
public class RollerStacker : MonoBehaviour
{
	public bool triggered;

	public RollerStacker()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision theCollider)
	{
		if (theCollider.gameObject.tag == "PBullet" && !triggered)
		{
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			triggered = true;
		}
	}
}
