/*
 * When a Player-tagged collider enters this trigger, sends the StopAndPopPath on Dolly to waypoint
 * setWaypointTo. It does this at most loopUntil times, counting the passes in currentLoop.
 */
using UnityEngine;

public class CirclePath : MonoBehaviour {

	public GameObject Dolly; 
	
	public int setWaypointTo; 
	
	public int currentLoop;
	public int loopUntil = 1;
	
	
	// How many passes to do before finish the loop
	
	public virtual void ReleasePlayer() {
	 
	}
	
	public virtual void OnTriggerEnter(Collider theCollision) {
	
    	if(theCollision.gameObject.tag == "Player" && currentLoop < loopUntil)
    	{
    		
    		((StopAndPopPath)Dolly.GetComponent("StopAndPopPath")).SetWayPoint(setWaypointTo);
    		
    		currentLoop++;
    	
    	}
    }

}
