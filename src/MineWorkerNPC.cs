/*
 * Drives a mine worker through a small state machine. Update starts one action for the current
 * MinerAIState whenever working is false, and most actions clear working when they finish so the
 * next one can start. By default the worker keeps replaying PlayAnimation, while runAway, Duck and
 * death stop running coroutines and redirect the state. A separate one-second Countdown repeats
 * AnimationSound until isActive is turned off.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// The states Update dispatches on, each mapping to one action.
/// </summary>
public enum MinerAIState {
	FindCover,
	IsDying,
	MoveTo,
	DoAnimation,
	IsDead
}

public class MineWorkerNPC : MonoBehaviour {
	
	private MinerAIState minerAI;
	
	private float vdistance;   
	
    public float predelay = 0f;	
	
	public AudioClip AnimationSound;
	public GameObject playerBox;
	
	public bool Alive = true;
	public bool canSpawn = true;
	public bool shooting;
	
	private Vector3 spawnPos;
	
	public GameObject TargetWaypoint;
	public string PlayAnimation = "idle";
	
	
	
	public int mySpeed = 5;
	
	public float playSfxOn = 3;
	public int seconds = 1;
    
    public bool isActive = true;
    public bool playrepeatingsfx = true;
    
    public AudioClip idleSfx;
    public AudioClip OhShitSfx;
    public AudioClip hitSfx1;
    public AudioClip hitSfx2;
      
    public int deathType = 1;
    /// <summary>
    /// Gates Update: while true, no new action starts. isDead leaves it set, so after IsDead the
    /// worker stays idle until another method clears it.
    /// </summary>
    public bool working;
    
    /// <summary>
    /// Lerping by deltaTime*mySpeed/distance moves a fixed distance per frame; for example, at 10
    /// units away with speed 5 and deltaTime 0.02, the fraction is 0.01 and the step is 0.1 units,
    /// which is 5 units a second. The distance check avoids dividing by zero.
    /// </summary>
    public virtual void moveTo() {
    		
    	float vistance;
        
        vistance = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
        
        if(vistance > 0)
        {	
        	transform.position = Vector3.Lerp(transform.position,TargetWaypoint.transform.position,Time.deltaTime * mySpeed / vistance);
        }
        
        working = false;
    }
    
    /// <summary>
    /// Teleports the worker to Spawn, faces it toward Target and switches to MoveTo, so Update then
    /// walks it there frame by frame.
    /// </summary>
    public virtual void runAway(GameObject Target,Transform Spawn) {
    	
    	StopAllCoroutines();
    	Alive = true; 
    	
    	if(Alive)
		{
			isActive = false;  
			if(OhShitSfx)
			GetComponent<AudioSource>().PlayOneShot(OhShitSfx);
			
			transform.position = Spawn.position;
			
			TargetWaypoint = Target;
	        
	        var targetDir = TargetWaypoint.transform.position - transform.position;
	
	        var rotation = Quaternion.LookRotation(TargetWaypoint.transform.position - transform.position);
	           
	        transform.rotation = rotation;
	        
	        GetComponent<Animation>().Play("running");
	        
	        minerAI = MinerAIState.MoveTo;
	        
	        working = false;
	    }
    }
    
    /// <summary>
    /// Plays the given clip once after predelay and ends in IsDead.
    /// </summary>
    public virtual IEnumerator playAnimations(string animationa) {
    	Alive = true; 
    	working = true;
    	yield return new WaitForSeconds(predelay);
    	StopAllCoroutines();
    	
    	if(Alive)
		{
    		GetComponent<Animation>().Play(animationa);
			while(GetComponent<Animation>().IsPlaying(animationa)) yield return null; 
			Alive = false; 
			
			minerAI = MinerAIState.IsDead;
			
			working = false;
		}
    }
    
    /// <summary>
    /// Ends by setting DoAnimation again, so clearing working makes Update replay the clip in a
    /// loop.
    /// </summary>
    public virtual IEnumerator playAnimation () {
    	
    	
    	yield return new WaitForSeconds(predelay);
    	GetComponent<Animation>().Play(PlayAnimation);
    	while(GetComponent<Animation>().IsPlaying(PlayAnimation)) yield return null; 
    	minerAI = MinerAIState.DoAnimation;
    	working = false;
    }
    
    /// <summary>
    /// Plays duck and then duck_recover back to back, and returns to the idle loop.
    /// </summary>
    public virtual IEnumerator Duck() {
    	StopAllCoroutines();
    	if(OhShitSfx)
			GetComponent<AudioSource>().PlayOneShot(OhShitSfx);
    	
    	isActive = false; 
    	
    	GetComponent<Animation>().Play("duck");
    	while(GetComponent<Animation>().IsPlaying("duck")) yield return null; 
    	GetComponent<Animation>().Play("duck_recover");
	    while(GetComponent<Animation>().IsPlaying("duck_recover")) yield return null;
	    
	    minerAI = MinerAIState.DoAnimation;
	    working = false;
    }

    
    // Use this for initialization
    public virtual void Start () {
    	InvokeRepeating("Countdown", 1, 1); 
    	playerBox =  GameObject.FindWithTag("MainCamera");
    	
    	// Alive starts false, so death() is ignored until runAway or playAnimations sets it.
    	Alive = false;
    	canSpawn = true;
    	
    	shooting = false;
    	
    	minerAI = MinerAIState.DoAnimation;
    }
    
    public virtual void Countdown() { 
   		
   		if (!isActive) 
          CancelInvoke("Countdown");
          
    	// With playSfxOn at 3, the first tick drops seconds from 1 to 0 and plays the sound, and
    	// after that it plays every third second.
    	if ((seconds -= 1) <= 0)
    	{
    		if(playrepeatingsfx)
    			GetComponent<AudioSource>().PlayOneShot(AnimationSound);  
    			
    		seconds = (int)playSfxOn;
    	}
   	
   	}
    
    
    public virtual bool isAlive() { return Alive; }
    
    public virtual bool canISpawn() { return canSpawn; }
    
    public virtual void isDead() { 

    	
    	// Acts only while canSpawn is false, so repeated calls from Update do nothing.
    	if(!canSpawn)
    	{
	    	transform.position = spawnPos;
	    	
	    	canSpawn = true; 
    	}    	
    
    }
    
    public virtual IEnumerator isDying() { 
    	
    	isActive = false;
    	
    	// Type 1 selects hitSfx1 and "death"; any other value selects hitSfx2 and
    	// "death_bycadaver".
    	if(deathType == 1)
    	{
    		GetComponent<AudioSource>().PlayOneShot(hitSfx1);  
    		GetComponent<Animation>().Play("death"); 
    		yield return new WaitForSeconds(GetComponent<Animation>()["death"].length);
    	}else{
    		
    		GetComponent<AudioSource>().PlayOneShot(hitSfx2);  
    		GetComponent<Animation>().Play("death_bycadaver"); 
    		yield return new WaitForSeconds(GetComponent<Animation>()["death_bycadaver"].length);
    	}
    	 
    	minerAI = MinerAIState.IsDead;
    	working = false;
    }
        
        
    public virtual void death(int type) {
	if(Alive)
	{
		Debug.Log("death animation");
		
		StopAllCoroutines();
		
		deathType = type;
    
    	Alive = false; 
    	
    	minerAI = MinerAIState.IsDying;
    	
    	working = false;
    }
  }
    
    // Update is called once per frame
    
    public virtual void Update () { 
    	
    	if(!working)
    	{
    		
    		working = true; 
    		
    		switch(minerAI)
    		{
    		case MinerAIState.FindCover:
    			StartCoroutine("runAway");
    			break;
    		case MinerAIState.IsDying:
    			StartCoroutine("isDying");
    			break;
    		case MinerAIState.MoveTo:
    			StartCoroutine("moveTo");
    			break;
    		
    		case MinerAIState.IsDead:
    			isDead();
    			Debug.Log("Mine Worker is Dead fired off");
    			break;
    		
    		case MinerAIState.DoAnimation:
    			StartCoroutine("playAnimation"); 
    			break;
    		
    		}
    		
    	}
    	
    }
}
