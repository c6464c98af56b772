/*
 * Switches this object's renderer and collider on and off together on a one-second tick. Both turn
 * on when the countdown reaches OnFrom and turn off when it reaches OffOn.
 */
using UnityEngine;

public class BlinkingHazard : MonoBehaviour {

	public bool isActive = true;
	public int OnFrom = 3;
	public int OffOn = 2;
	public int seconds = 5;
	
	public virtual void Start () {
    
    InvokeRepeating("Countdown", 1, 1); 
        
}
	
	public virtual void Countdown(){ 
   		
   		if (!isActive) 
          CancelInvoke("Countdown");
          
          if(seconds == OnFrom)
          {
          	GetComponent<Renderer>().enabled = true;
          	GetComponent<Collider>().enabled = true;
          	
          }
          
          if(seconds == OffOn)
          {
          	GetComponent<Renderer>().enabled = false; 
	        GetComponent<Collider>().enabled = false; 

          	
          }
          
    	// With the default values, the ticks read 5, 4, 3 (on), 2 (off), 1, and then wrap back to
    	// 5, so the object is shown for one second in every five.
    	if ((seconds -= 1) <= 0)
    	{
    		seconds = 5;
    	}
   	
   	}
	

}
