using UnityEngine;

[System.Serializable]
public class AutomaticDoor : MonoBehaviour {

	public AudioClip DoorAudio;
	
	//Position that the door will be on when it's fully open, currently using dummy objects as anchor points but calculation could be done to move things on demand
	public GameObject OpenPoint;
	public GameObject StartPoint;
	public GameObject TargetPoint;
	
	// PHYISCAL DOOR OBJECT aka the door that people will see
	public GameObject PhysicalDoor;
	
	//percentage of the difference between the StartPoint and OpenPoint that the door will move per frame
	public float DoorSpeed = 0.01f;
	
	//is the door open or closed currently
	public bool OpenOrClosed;
	
	//should the door stay open or should it close after a while
	public bool StayOpen;
	//how long til the door should close after opening
	public int CloseAfter = 10;
	
	public int secs = 3;
	public float timer;
	
	public virtual void Open () {
		if (!OpenOrClosed){
			GetComponent<AudioSource>().PlayOneShot(DoorAudio);
			TargetPoint = OpenPoint;
			OpenOrClosed = true;
			// Restarts the close countdown, so the door closes CloseAfter seconds after this call
			// and not part-way through an earlier count.
			secs = 0;
		}
	}
	
	public virtual void  Close ()  {
		if (OpenOrClosed)  {
			GetComponent<AudioSource>().PlayOneShot(DoorAudio);
			TargetPoint = StartPoint;
			OpenOrClosed = false;
		}
	}
	
	public virtual void Start () {
		TargetPoint = StartPoint;
	}
	
	// Counter, can be removed in the future, just for prototyping
	public virtual void CountUp() {
		timer += Time.deltaTime;
		// Counts each whole second; any fraction past 1 is dropped when timer goes back to 0.
		if (!(timer < 1)) {
			secs += 1;
			timer = 0;
			// The count runs while the door is closed too and wraps to 0 here, so closing happens
			// only if the door is open and StayOpen is off.
			if (secs == CloseAfter)  {
				if (!(StayOpen))    {
					if (OpenOrClosed)   Close();
				}
				secs = 0;
			}
		}
	}
	
	// Just for testing, normally the script that opens the door will activate what it does, this can be removed or kept for the prototype
	public virtual void  OnTriggerEnter (Collider theCollision) {
		Debug.Log("Door Opening!!!!");
		
		
		if (theCollision.gameObject.tag == "Player"){
			if (!OpenOrClosed) Open();
		}
	}
	
	public virtual void Update () {
		CountUp();
		float distance = Vector3.Distance (PhysicalDoor.transform.position, TargetPoint.transform.position);
		if (distance > 0){
			// t is divided by distance, so each frame moves deltaTime * DoorSpeed units: DoorSpeed
			// 2 at 0.02 s moves 0.04 units, whatever the gap. Lerp clamps t at 1, so the last step
			// lands exactly on the target.
			PhysicalDoor.transform.position = Vector3.Lerp(PhysicalDoor.transform.position, TargetPoint.transform.position, Time.deltaTime * DoorSpeed / distance);
		}	
	}

	public virtual void Main () {
	}
}
