/*
 * On the first collision from a Player-tagged object, disables the Gun on player and enables its
 * raycastcontroller.
 */
using UnityEngine;

public class invisibleGunTrigger : MonoBehaviour {

	public GameObject player;
	
	public bool triggered = false;

	public virtual void OnCollisionEnter(Collision theCollision) {
	
    if(theCollision.gameObject.tag == "Player" && triggered == false)
    {
        ((Gun)player.GetComponent("Gun")).enabled = false;
    	((raycastcontroller)player.GetComponent("raycastcontroller")).enabled = true;
    	triggered = true;
    }
    }

}
