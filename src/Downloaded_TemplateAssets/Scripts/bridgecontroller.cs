/*
 * Shows a hidden bridge once a player bullet or the player enters its trigger. Start hides the
 * platform and light B. The first qualifying hit can set the checkpoint and advance the dolly
 * path, then plays a sound and swaps light A for light B.
 */
using UnityEngine;

//this class look after bridge collision.

[System.Serializable]
public class bridgecontroller : MonoBehaviour 
{
	public AudioClip Sfx;
	public GameObject Platform;					
	public GameObject LightA;
	public GameObject LightB;
	public GameObject Dolly;
	
	public int nextWayPoint = 0;

	public bool setWayPointOnTrigger = false;

	/// <summary>
	/// Latch set on the first qualifying hit, so the sound, path advance and renderer swap happen
	/// only once.
	/// </summary>
	public bool triggered = false;
	
		
	
	public virtual void  Start (){
		//find the dolly.
		Dolly = GameObject.FindGameObjectWithTag("Dolly");	
		
		//hide bridge.		
		Platform.gameObject.GetComponent<Renderer>().enabled = false;
		LightB.gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	public virtual void  Update (){
        
    }


    public virtual void OnTriggerEnter(Collider theCollision) {
		
        bool turn = true;
        if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "Player") 
        {
			if(!triggered)
			{
				triggered = true;
		
				// turn is always true, so this branch runs only when setWayPointOnTrigger is
				// ticked.
				if(setWayPointOnTrigger == turn)
				{
					GGF.CheckPoint = nextWayPoint;
					Debug.Log ("Current Point is: " + nextWayPoint  + " " + GGF.CurrentPoint);
					((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
				}
				
				GetComponent<AudioSource>().PlayOneShot (Sfx);
				
				Platform.gameObject.GetComponent<Renderer>().enabled = true;
				LightA.gameObject.GetComponent<Renderer>().enabled = false;
				LightB.gameObject.GetComponent<Renderer>().enabled = true;
				
			}
		}
    }

}
