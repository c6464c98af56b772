/*
 * The first time an object tagged Player enters this trigger, it passes newSpeed to the
 * StopAndPopPath component on the object tagged Dolly.
 */
using UnityEngine;

[System.Serializable]
public class ChangeSpeed : MonoBehaviour {
	
	//what should the new speed be?
	public int newSpeed = 3;
	
	public GameObject Dolly;
	public bool triggered;
	public virtual void Start () {
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
	}
	public virtual void OnTriggerEnter (Collider theCollision) {
		
		if (theCollision.gameObject.tag == "Player"){
			// triggered latches, so later entries do nothing.
			if(!triggered) {
				triggered = true;
				
				((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).SetPlayerSpeed(newSpeed);
			}
		}
	}

	public virtual void Main () {
	}
}
