/*
 * Sends collisions with PBullet- or Player-tagged objects to the bikeSoldier on obj, passing
 * hurtAmount (55 by default) as damage.
 */
using UnityEngine;
[System.Serializable]
public class bikeCophitBox : MonoBehaviour {

public Transform obj;
	
public int hurtAmount = 55;
	//Monitors for Enemy Bullet hits.
	public virtual void  OnCollisionEnter ( Collision theCollision   ){
		if(theCollision.gameObject.tag=="PBullet" || theCollision.gameObject.tag=="Player")
			((bikeSoldier)obj.gameObject.GetComponent(typeof(bikeSoldier))).death(hurtAmount);
		}
		

}
