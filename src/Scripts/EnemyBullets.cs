/*
 * Pools enemy bullets made from this object's children. shoot takes the next child, places it
 * startingOffset along z from startPosition and aims it at the target. It then adds optional
 * random scatter and launches the bullet by setting its rigidbody velocity, wrapping to the first
 * child after the last.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBullets : MonoBehaviour
{
	/// <summary>
	/// When true, the target comes from each shoot call; otherwise Start finds the Player-tagged
	/// object once.
	/// </summary>
	public bool AllowTargetBypass;
	
	GameObject[] eBullets;
	public int totalBullets;
	int nextBullet;
	public int currentBullet;
	public float accuracy;
	public int bulletSpeeds = 35;
	public float startingOffset;
	GameObject hitbox;
	public virtual void shoot(Transform startPosition,GameObject hitBox)
	{
		if (AllowTargetBypass)
		{
			hitbox = hitBox;
		}

		// Wraps the index so the pool is reused. With four children the order is 0, 1, 2, 3, 0 and
		// so on.
		if (currentBullet == totalBullets)
		{
			currentBullet = 0;
		}
		// With no children, both counts are zero, so this fails and nothing is fired.
		if (currentBullet < totalBullets)
		{

			eBullets[currentBullet].transform.position = new Vector3(startPosition.transform.position.x,startPosition.transform.position.y,startPosition.transform.position.z + startingOffset);
			eBullets[currentBullet].transform.rotation = Quaternion.identity;
			if (accuracy == 0)
			{
				eBullets[currentBullet].transform.LookAt(hitbox.transform);
			}
			else if (accuracy != 0)
			{
				// Random.Range from 0 to accuracy only adds, so the aim point moves toward higher
				// x, y and z. With an accuracy of 2, each axis lands up to 2 units above the
				// target.
				eBullets[currentBullet].transform.LookAt(new Vector3(hitbox.transform.position.x + Random.Range(0,accuracy),hitbox.transform.position.y + Random.Range(0,accuracy),hitbox.transform.position.z + Random.Range(0,accuracy)));
			}

		
			
			eBullets[currentBullet].GetComponent<Rigidbody>().isKinematic = false;
			eBullets[currentBullet].GetComponent<Rigidbody>().WakeUp();
			eBullets[currentBullet].GetComponent<Rigidbody>().velocity = eBullets[currentBullet].transform.forward * bulletSpeeds;
			currentBullet++;

		}
	}
	public virtual void Start()
	{
		if (!AllowTargetBypass)
		{
			hitbox = GameObject.FindGameObjectWithTag("Player");
		}
		// Pool size is fixed here, so children added later are never used.
		totalBullets = transform.GetChildCount();
		eBullets = new GameObject[totalBullets];
		
		var index = 0;
		foreach (Transform child in transform)
		{
			if (index < totalBullets)
			{
				eBullets[index] = child.gameObject;
				index++;
				
			}
		}
	}
	public virtual void Update(){	}
	public virtual void Main(){	}
}
