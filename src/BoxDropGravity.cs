/*
 * Makes this object's Rigidbody physics-driven by clearing isKinematic whenever an object tagged
 * PBullet collides with it.
 */
using UnityEngine;

[System.Serializable]
public class BoxDropGravity : MonoBehaviour {
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	public virtual void OnCollisionEnter (Collision theCollision) {
		
		if (theCollision.gameObject.tag == "PBullet"){
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
	}
	

	public virtual void Main () {
	}
}
