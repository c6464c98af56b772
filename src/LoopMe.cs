/*
 * Teleports ObjectToMove and ObjectToMove2 to PointToMoveTo whenever a Player- or Enemy-tagged
 * collider enters this trigger. This happens at most maxSpawn times, counted in currentPass.
 */
using UnityEngine;

public class LoopMe : MonoBehaviour {

	public GameObject ObjectToMove;
	public GameObject ObjectToMove2;
	public Transform PointToMoveTo;
	
	public int triggerOnPass;
	
	public int currentPass;
	
	public bool active = false;
	
	public int maxSpawn = 4;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	
	public virtual void OnTriggerEnter(Collider theCollision) {
	
	
	if(currentPass < maxSpawn) 
	{
		if(theCollision.gameObject.tag == "Player" || theCollision.gameObject.tag == "Enemy"){
			
			// Either target may be left unassigned, and Unity's object check then skips it.
			if(ObjectToMove2)
			ObjectToMove2.transform.position = PointToMoveTo.transform.position;
			
			if(ObjectToMove)
			ObjectToMove.transform.position = PointToMoveTo.transform.position;
			
			currentPass++;
			
		}
    }	
    }
}
