/*
 * Handles collisions from Player-tagged objects, branching on sendToRightOrLeft as set in the
 * inspector.
 */
using UnityEngine;

public class Stage1_blocker_bumper : MonoBehaviour {

	
	public bool sendToRightOrLeft;
    public GameObject PlayerCamera;
	
	public virtual void OnCollisionEnter (Collision theCollision) {
		
		if(theCollision.gameObject.tag == "Player")
		{
			if(sendToRightOrLeft == true)
			{
			}
		
		}
	}
	
}
