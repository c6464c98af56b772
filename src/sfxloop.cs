using UnityEngine;
using System.Collections;

public class sfxloop : MonoBehaviour {

	public AudioClip sfx;
	public int sec;
	
	
	
	
	
	public float timer;
    public float sfxOn = 1.1f; // sound effect timer
    
    
    
    public float  PreDelay = 0.6f; // delay the start of the background sound;
    
    
    public bool triggered;


	// Use this for initialization
	public virtual void Start () {
	
		// With no delay the loop starts at once; otherwise waitFor sets triggered after PreDelay
		// seconds.
		if(PreDelay > 0)
			StartCoroutine(waitFor(PreDelay));
		else
			triggered = true;
	
	}
	
	public virtual IEnumerator waitFor(float Delay) {
    
    yield return new WaitForSeconds(Delay);
    
    triggered = true;
    } 
	
	public virtual void CountUp() {
    timer += Time.deltaTime;
    
        // Resetting to 0 discards the overshoot past sfxOn, so each interval ends up slightly
        // longer than sfxOn.
        if(timer >= sfxOn)
        {
        
            GetComponent<AudioSource>().PlayOneShot(sfx);
            
	        timer = 0;
        }
    }
	
	
	// Update is called once per frame
	public virtual void Update () {
		
     	if(triggered)
     	{
			CountUp();
     	}
	}
}
