/*
 * On any collision, this sets GGF.Damage to hurtAmount and moves this bullet to the object named
 * eBulletSpawn. It also stops the rigidbody of obj and leaves it kinematic.
 */
using UnityEngine;
[System.Serializable]
public class enemyBullet : MonoBehaviour
{
	GameObject spawnPt;
	public int hurtAmount = 1;
	public Transform obj;
	public float timeToLive = 0.1f;
	
	public virtual void Start()
	{
		if (!spawnPt)
		{
		// spawnPt is found by name once, and every later collision sends the bullet back to it.
		spawnPt = GameObject.Find("eBulletSpawn"); 
		}
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		// Runs for any collision, whatever the bullet hit.
		GGF.Damage = hurtAmount;
		obj.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		this.transform.position = spawnPt.transform.position;
		obj.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero; 
		obj.gameObject.transform.rotation = Quaternion.identity;
		obj.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		obj.gameObject.GetComponent<Rigidbody>().Sleep();
		obj.gameObject.GetComponent<Rigidbody>().isKinematic = true;

	}

	public virtual void Main(){	}
}
