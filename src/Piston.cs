/*
 * Moves an object back and forth along its own up axis, reversing every 1.4 seconds after an
 * opening pause of timeoffset seconds. Any collision writes hurtAmount into GGF.Damage and snaps
 * the piece back to its spawn pose, which restarts the cycle without that pause.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Piston : MonoBehaviour {
	public int MaxDistance = 45;
	private int currentDistance;
	public int speed = 2;
	private bool direction = true;
	public float savedTime = 1.6f;
	private bool moving = true;
	public int timeoffset; 
	public int hurtAmount = 2;
	private Vector3 spawnPos;
	private Quaternion spawnRot;
	
	virtual public void ResetToSpawn()
	{
		savedTime = Time.time;
		transform.position = spawnPos;
		transform.rotation = spawnRot;
		moving = true;
		direction = true;
	}

	virtual public void Start () {
		spawnPos = transform.position;
		spawnRot = transform.rotation;
		StartCoroutine(wait());
	
	}
	
	virtual public IEnumerator wait()
	{
		// This part runs synchronously inside Start's StartCoroutine call, so the piston is
		// already frozen before its first Update.
		moving = false;
		yield return new WaitForSeconds(timeoffset);
		savedTime = Time.time;
		moving = true;
	
	}
	
	virtual public void Update () {
		if(moving)
		{
			// Direction toggles once 1.4 s have passed since savedTime: for example, reset at
			// 10.0, flipped at 11.4, then again at 12.8.
			if(!(Time.time - savedTime < 1.4f))
			{
				if(direction)
				{
				savedTime = Time.time;
				direction = false;
				}
				else
				{
				savedTime = Time.time;
				direction = true;
				}
			
			}
			//up or down
			if(direction)
				transform.position -= transform.up * speed * Time.deltaTime;
			else
				transform.position += transform.up * speed * Time.deltaTime;
		}
	}
	
	virtual public void OnCollisionEnter(Collision theCollision){
		moving = false;
		GGF.Damage = hurtAmount;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		transform.rotation = spawnRot; //reset the rotation of the piece
		GetComponent<Rigidbody>().isKinematic = true;
		ResetToSpawn();
	}
	
	virtual public void Main(){
	}
}
