using UnityEngine;


//just a music switch from on audio track to anther.
[System.Serializable]
public class switchMusic : MonoBehaviour 
{
	public AudioSource TrackA;
	public AudioSource TrackB;
	
	public bool triggered = false;
	
	public virtual void  Start (){
    }
	
	//not in use just place holder for future
	public virtual void  Update (){
        
    }
	
	public virtual void  OnTriggerEnter ( Collider theCollision  ){
		
        // Swaps tracks only once; TrackA stops before TrackB plays.
        if (theCollision.gameObject.tag == "Player" && !triggered) 
		{
			triggered = true;
			TrackA.GetComponent<AudioSource>().Stop ();
			TrackB.GetComponent<AudioSource>().Play ();
		 }
    }
}
