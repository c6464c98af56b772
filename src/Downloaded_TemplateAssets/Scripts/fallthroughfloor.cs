using UnityEngine;

//a fall through floor that can be set.

[System.Serializable]
public class fallthroughfloor : MonoBehaviour 
{
	public GameObject[] FloorPieces;				//the floor pieces that will be turned on and off
	public AudioClip floorSFX;
	
	public virtual void OnTriggerEnter ( Collider other   ){
		
		
		if (other.gameObject.tag == "Player") 
		{	
	 		GetComponent<AudioSource>().PlayOneShot (floorSFX);
			
			// Each piece needs a Rigidbody; turning off isKinematic hands it to physics so it
			// falls. Every player entry plays the sound again.
			for(int x = 0; x < FloorPieces.Length; x++){
				
				FloorPieces[x].gameObject.GetComponent<Rigidbody>().isKinematic = false;
				
			}
	
        }
		
		
	}
	
}
