/*
 * Projectile that returns to its starting pose when it touches an object tagged "Player" or
 * "Floor". Start captures the pose, and a matching collision restores position and rotation and
 * clears both velocities. It ends kinematic, so it stays at the spawn point instead of falling.
 */
using System;
using UnityEngine;

[Serializable]
public class GooBall : MonoBehaviour
{
	private Vector3 spawnPos;
	private Quaternion spawnRot;
	public virtual void Start() //Perform any setup the script needs at the scene start. Called once
	{
		spawnPos = transform.position;
		spawnRot = transform.rotation;
		return;
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if(theCollision.gameObject.tag == "Player" || theCollision.gameObject.tag == "Floor")
		{
			GetComponent<Rigidbody>().isKinematic = false;
			transform.position = spawnPos;
			transform.rotation = spawnRot;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			transform.rotation = spawnRot;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	public virtual void Main()
	{
	}
}
