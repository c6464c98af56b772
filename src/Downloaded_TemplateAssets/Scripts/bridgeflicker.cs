/*
 * Toggles this object's renderer and collider on a repeating half-second countdown. The bridge is
 * drawn while its collider is off, and hidden while its collider is on.
 */
using UnityEngine;
using System;

/* bridge thats flickers by countdown */

[System.Serializable]
public class bridgeflicker : MonoBehaviour
{
	public bool isActive = true;

	public int OnFrom = 1;
	public int OffOn = 3;
	public int seconds = 3;




	public AudioClip onSfx;
	
	public bool sfxTrig = false;
	
	public GameObject Dolly;		//the camera to look a
	public GameObject Player;
		
	public virtual void Start ()
	{
		InvokeRepeating("Countdown", 1, .5f);
			
		Dolly = GameObject.FindGameObjectWithTag("Dolly");	
		Player = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	public virtual void  OnTriggerEnter ( Collider thecollider  ){
		
		if(thecollider.gameObject.tag == "Player"){
			
		}
		
		
	}
	
			
	public virtual void  Countdown (){
        // Cancelling stops later calls, but this call still runs to the end.
        if (!isActive) CancelInvoke("Countdown");
		if(seconds == OnFrom){
			
			
			GetComponent<Renderer>().enabled = true;
			GetComponent<Collider>().enabled = false;
			
			if(sfxTrig == false)
			{
				sfxTrig = true;
				GetComponent<AudioSource>().PlayOneShot (onSfx);
				
			}
			
		}
		
		if(seconds == OffOn){
			sfxTrig = false;
			GetComponent<Renderer>().enabled = false;
			GetComponent<Collider>().enabled = true;
			
		}
		
		// Default trace: 3 hides, 2 idles, 1 shows and resets to 5, then 5 and 4 idle, so one
		// cycle is five ticks, or 2.5 seconds.
		if((seconds -= 1)<= 0){
			
			
			
			seconds = 5;
		}
		
		
		
	}


}
