using UnityEngine;
using System.Collections;
  [System.Serializable]
  public class beltSwitch : MonoBehaviour
  {
	//set the object to move
	public Transform TriggerItem;
	//set the player object to move
	public GameObject playerItem;
	//on off
	public bool Off;
	public int NodeTrigger = 1;
	//only ever switch back once and not again when off collider again
	public bool switchBack;
	public AudioClip TriggerSound;
	//wait before reseting object
		bool triggeredOnce ;
		float lastSpawn ;
	// Use this for initialization
     public virtual void Start () 
     {
		// Replaces any Inspector value with the object tagged MainCamera, which must carry a
		// moveCarJavascript for Move to reach it.
		playerItem = GameObject.FindGameObjectWithTag("MainCamera");
		setSwitch();
  	}
  	
  	// Update is called once per frame
  	public virtual void Update () 
  	  {
  	  	if (triggeredOnce)
  	  	{		
			// Runs only after a collision. lastSpawn is not reset on later hits, so the 4 seconds
			// count from the first contact.
			lastSpawn += 1 * Time.deltaTime;
            if (lastSpawn >= 4.0f)
			 {
			  lastSpawn = 0;
			  // Clearing switchBack here lets the next collision fire Move again.
			  switchBack = false;
			  triggeredOnce =false;
			  if (TriggerItem)
			  ((moveObject)TriggerItem.gameObject.GetComponent(typeof(moveObject))).ResetToStart();
			  // Off is never changed in this class, so the reset returns to the same resting clip
			  // it started with.
			  setSwitch();
			 }
		}//end if triggered once
	  }
	  public virtual void  setSwitch ()
	  	{
	  		if (Off)
	  		{
				GetComponent<Animation>().Play("off");
	  		}
	  		else
	  		{
	  			GetComponent<Animation>().Play("on");
	  		}
	  	}
	  	
	   public virtual IEnumerator  Move()
	  	{
	  		if (TriggerItem) //So it doesnt break if theres nothing in the inspector for trigger
	          	((moveObject)TriggerItem.gameObject.GetComponent(typeof(moveObject))).Trigger();
          	if (playerItem) //So it doesnt break if theres nothing in the inspector for player
		  		((moveCarJavascript)playerItem.GetComponent(typeof(moveCarJavascript))).SetNextWayPoint(NodeTrigger);
	  		//We trigger are next camera path, or skip to a specific node on a path based on node trigger value.
	  			
			// off is ment to be on, so we turn it on
			if (Off)
			{
		  	GetComponent<Animation>().Play("turnon");
		  	GetComponent<AudioSource>().PlayOneShot(TriggerSound);
			yield return new WaitForSeconds(GetComponent<Animation>()["turnon"].length);
			}
			if (!Off)//ment to be off, so we turn it off
			{
			GetComponent<Animation>().Play("turnoff");
			GetComponent<AudioSource>().PlayOneShot(TriggerSound);
			yield return new WaitForSeconds(GetComponent<Animation>()["turnoff"].length);
			}
        }
  
   public virtual void OnCollisionEnter(Collision theCollision)
   {
   		// Every contact restarts nothing but keeps the reset timer armed. Only the first contact
   		// per cycle starts Move.
   		triggeredOnce = true;
   		if (!switchBack)
   		{
      	StartCoroutine(Move());
        }
      	// Set after StartCoroutine so the first contact still passes the check above.
      	switchBack = true;
  }
     }
