/*
 * When a Player-tagged collider enters this trigger, calls byPassLookAt on GameDolly's
 * StopAndPopPath, passing the dolly and false.
 */
using UnityEngine;

public class FixPlayerFocusStage2 : MonoBehaviour {

	public GameObject GameDolly; 
	
	public virtual void OnTriggerEnter(Collider theCollision) {
		
    	if(theCollision.gameObject.tag == "Player"){
		
			((StopAndPopPath)GameDolly.gameObject.GetComponent("StopAndPopPath")).byPassLookAt(GameDolly,false);
    	
		}
    }
}
