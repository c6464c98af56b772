using UnityEngine;

[System.Serializable]
public class AutomaticDoorOpener : MonoBehaviour {
	
	//Target Door GameObject, can be configured to do a literal swap from one door to another, just object name swap basically.
	public GameObject DoorToOpen;
	
	//if the door has already been opened, there is no reason to have the script run twice
	public bool OpenOrClosed;
	
	public virtual void OnTriggerEnter (Collider theCollision) {
		Debug.Log("triggering another door to open");
		
		if (theCollision.gameObject.tag == "Player")
		{
			
			// This latch is never cleared, so this trigger opens the door only once, even after
			// the door closes itself again.
			if (!OpenOrClosed) {
				((AutomaticDoor)DoorToOpen.GetComponent(typeof(AutomaticDoor))).Open();
				OpenOrClosed = true;
			}
		}
	}

	public virtual void Main () {
	}
}
