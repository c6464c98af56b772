/*
 * Each time the Player enters, it stores cp in GGF.CheckPoint and plays cpsfx. Start forces the
 * collider into trigger mode so that OnTriggerEnter fires.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoint : MonoBehaviour {
	
	public bool hardResetPositions;
	
	public int cp = 1;
	public AudioClip cpsfx;
	public GameObject Dolly;
	
	public virtual void Start () {
		GetComponent<Collider>().isTrigger = true;
		Dolly = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public virtual void Update () {
		
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			GGF.CheckPoint = cp;
			GetComponent<AudioSource>().PlayOneShot(cpsfx);
			Debug.Log("Checkpoint Set to " + cp + ".");
			// Dolly holds the MainCamera-tagged object, so that object needs a DollyPopCam for
			// this reset.
			if(hardResetPositions == true) ((DollyPopCam)Dolly.GetComponent(typeof(DollyPopCam))).ResetPosition();
		}
	}
	

	public virtual void Main () {
	}
}
