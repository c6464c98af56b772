/*
 * Sends collisions from PBullet-tagged objects to the XtermaAI on obj, calling death with 1.
 */
using UnityEngine;


[System.Serializable]
public class XtermaHitBox : MonoBehaviour {

public Transform obj;
	
	public virtual void  Start (){

			
	}
	
	//Monitors for Enemy Bullet hits.
	public virtual void  OnCollisionEnter ( Collision theCollision   ){
		if(theCollision.gameObject.tag=="PBullet")
			((XtermaAI)obj.gameObject.GetComponent(typeof(XtermaAI))).death(1);
		}
		

}
