/*
 * Slides PhysicalDoor toward TargetPoint each frame, switching the target to OpenPoint when the
 * player enters the trigger and to StartPoint on Close. While the door is open, the main camera's
 * DollyPopCam is bypassed and the camera is pinned to CameraMount, and arriving at the target
 * hands the camera back. CountUp counts whole seconds and closes an open door when the count
 * reaches 3.
 */
using UnityEngine;
  [System.Serializable]
  public class elevator : MonoBehaviour
  {
    
   public AudioClip DoorAudio;
   public GameObject OpenPoint;
   public GameObject StartPoint;
   public GameObject TargetPoint;
   public GameObject PhysicalDoor;
   public float DoorSpeed = 0.01f;
   public bool OpenOrClosed;
   public bool StayOpen;   
   public GameObject MainCamera;
   public GameObject CameraMount;
   /// <summary>
   /// Starting at 3, the count moves past 3 and never fires until Open sets it to 0. Close then
   /// runs on the third rollover, 2 to 3 seconds later, because timer is not reset.
   /// </summary>
   public int secs = 3;
   public float timer;
  ///this can be used to open and close doors, currently doors auto close!!! may be changed.
   public virtual void Open()
   {
    if(!OpenOrClosed)
    	{
    	((DollyPopCam)MainCamera.GetComponent(typeof(DollyPopCam))).ByPass(true);
      	GetComponent<AudioSource>().PlayOneShot(DoorAudio);
 		TargetPoint = OpenPoint;
   	    OpenOrClosed = true;
   	    secs = 0;
   		}
   }
   
   public virtual void Close()
   {
    if(OpenOrClosed)
    	{
      		GetComponent<AudioSource>().PlayOneShot(DoorAudio);
      		TargetPoint = StartPoint;
   	    	OpenOrClosed = false;
   		}
   }
   
    public virtual void Start ()
    {
   		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
     	TargetPoint = StartPoint;
   	}
   
   public virtual void CountUp()
   {
		timer += Time.deltaTime;
  	  	if (timer >= 1.0f)
    	{
    	secs += 1;
    	timer = 0;
    	
     	if (secs == 3)
		  	{
		     if((!StayOpen)&&(OpenOrClosed))
		     	{Close();}
	     	secs = 0;
		   	  } 
		} //end if mag
  }
  
   public virtual void OnTriggerEnter(Collider theCollision)
   {
         Debug.Log("Door Opening!!!!");
      if(theCollision.gameObject.tag == "Player")
       {
       if (!OpenOrClosed)
       	Open();
       }
   }
   
//update if the distance is less than zero dont move/cant compress.
   public virtual void Update ()
   {
   CountUp();
	float dis = Vector3.Distance(PhysicalDoor.transform.position,TargetPoint.transform.position);
        if(dis > 0 )
        {
        	if (OpenOrClosed)
        		MainCamera.transform.position = CameraMount.transform.position;
        	// A fraction of deltaTime * DoorSpeed / dis moves the door about DoorSpeed units per
        	// second, which is 0.01 by default.
        	PhysicalDoor.transform.position = Vector3.Lerp (PhysicalDoor.transform.position, TargetPoint.transform.position, Time.deltaTime * DoorSpeed/dis);
        }
        	else if (OpenOrClosed)
        		{ //when finished reset camera	
        		((DollyPopCam)MainCamera.GetComponent(typeof(DollyPopCam))).ByPass(false);
        		((DollyPopCam)MainCamera.GetComponent(typeof(DollyPopCam))).ResetPosition();
				// This clears the open flag but leaves TargetPoint unchanged, so the door rests
				// where it arrived.
				OpenOrClosed = false;
        		}
   }
   }
