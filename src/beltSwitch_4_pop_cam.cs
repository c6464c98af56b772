using UnityEngine;
using System.Collections;
  [System.Serializable]
  public class beltSwitch_4_pop_cam : MonoBehaviour
  {
	//set the object to move
	public Transform TriggerItem;
	public Transform TriggerItem2;
	//set the player object to move
	public Transform playerItem;
	//on off
	public bool Off;
	public int NodeTrigger = 1;
	//only ever switch back once and not again when off collider again
	public bool switchBack;
	public AudioClip TriggerSound;
	//wait before reseting object
	bool triggeredOnce;
	float lastSpawn ;
	/// <summary>
	/// Seconds from the first contact until both moveObjects reset and the switch re-arms.
	/// </summary>
	public float respawnTime = 4.0f;
	// Use this for initialization
     public virtual void Start () 
     {
		setSwitch();
  	}
  	
  	// Update is called once per frame
  	public virtual void Update () 
  	  {
  	  	
			
		if (triggeredOnce)
  	  	{		
			lastSpawn += 1 * Time.deltaTime;
            // Example: respawnTime 4 at 60 fps needs about 240 frames after the first contact.
            if (lastSpawn >= respawnTime)
			 {
			  lastSpawn = 0;
			  switchBack = false;
			  triggeredOnce =false;
			  if (TriggerItem)
			  ((moveObject)TriggerItem.gameObject.GetComponent(typeof(moveObject))).ResetToStart();
			  if (TriggerItem2)//This is for second optional moveobject, with this we can make one path connect to two buttons or moving objects.
			  ((moveObject)TriggerItem2.gameObject.GetComponent(typeof(moveObject))).ResetToStart();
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
	  	
  
   /// <summary>
   /// Unity lets collision messages run as coroutines, so the yields below hold until the switch
   /// clip finishes.
   /// </summary>
   public virtual IEnumerator OnCollisionEnter(Collision theCollision)
   {
   		// Set on every contact, but lastSpawn is not cleared, so the timer keeps counting from the
   		// first one.
   		triggeredOnce = true;
   		
   		if (!switchBack)
   		{
   		 // Set before any yield, so contacts while the clip plays cannot trigger the items or path
   		 // again.
   		 switchBack = true;
   		 if (TriggerItem)//play moveObject on first Item
	  		((moveObject)TriggerItem.gameObject.GetComponent(typeof(moveObject))).Trigger();
	  		if (TriggerItem2)//play moveObject on optional 2nd Item if one is set in the Inspector.
	  		((moveObject)TriggerItem2.gameObject.GetComponent(typeof(moveObject))).Trigger();
	  		// This variant drives a StopAndPopPath rather than moveCarJavascript. playerItem comes
	  		// only from the Inspector here.
	  		if (playerItem)//move camera to next waypoint in sequence || set it to a specific node, based on node trigger
		  		((StopAndPopPath)playerItem.gameObject.GetComponent(typeof(StopAndPopPath))).SetNextWayPoint(NodeTrigger);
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
  }
     }
