/*
 * Moves this object along a path of child waypoints, turning it toward the next waypoint, a
 * look-at point, an override point or a boss center. Start sorts both child groups by name and
 * places the object on the first target. Update then glides toward the target and, on arrival,
 * calls goToNextWayPoint unless the waypoint is a cover stop. The fourth character of each
 * waypoint name sets the shared WPtype, the stop flags and the speed, while other scripts jump the
 * path or release it through SetNextWayPoint, SetWayPoint and triggerNext.
 */
using UnityEngine;
  [System.Serializable]
  public class StopAndPopPath : MonoBehaviour
  {
  	
   /// <summary>
   /// Speed in world units per second used by Update; plain waypoints reset it to BaseSpeed, and
   /// "d" and "s" waypoints raise it by SpeedBoost.
   /// </summary>
   public int PlayerSpeed;
  public int BaseSpeed = 4;
  public int SpeedBoost = 5;
  public bool DebugPoints;
  public bool finalboss;
  public Transform centerbossPoint;
  public Transform LookAt;   
  public bool MoveMe = true;
  public bool CoverStop;
  public Transform wayPointGroup;
  /// <summary>
  /// Waypoints sorted by name and indexed by currentPoint; lookAtPoints is read with the same
  /// index, so the look-at group needs a child for each index reached.
  /// </summary>
  private GameObject[] movetoPoints;
  //tweak for itemcoverpoints
  private Transform TargetWaypoint;
  private GameObject[] lookAtPoints;
  private Transform LookAtPoint;
  public Transform lookAtGroup;
  public int currentPoint;
  public int rotationDamping = 4;      
  public Quaternion rotation;
  /// <summary>
  /// Only when true can PathCam.incover halt movement; cover-type and speed-type waypoints set it
  /// false, so the object keeps moving there.
  /// </summary>
  bool canStop = true;
  public int SlideBoost = 5;
  public string stopwaypoint;
  public bool BypassLookAt;
  public GameObject BypassLookPoint;
  public GameObject OldPoint;
  public bool Paused;
  public GameObject gplayer;
  public GameObject MainCam;
  public int speedbump;
  /// <summary>
  /// One-character type code of the current waypoint, or "n" for none; being static, it is shared
  /// by all instances.
  /// </summary>
  public static string WPtype = "n";
  
  
   public virtual void Start()
   {
    	MainCam = GameObject.FindGameObjectWithTag("MainCamera");
  	  	gplayer = GameObject.FindGameObjectWithTag("Player");
   if(!DebugPoints)
    GGF.CheckPoint = 0;
    rotation = transform.rotation;  	
  	  PlayerSpeed = BaseSpeed;
  	  GGF.PlayerSpeed = BaseSpeed;
  	  //point group sort
      movetoPoints = new GameObject[wayPointGroup.GetChildCount()];
  	  var a = 0;
      foreach (Transform child in wayPointGroup) 
      {

        if (a < wayPointGroup.GetChildCount())
        	{
        	 movetoPoints[a] = child.gameObject;
            a += 1;
        	}
      }

  	  	// Names compare character by character, so "wp10" sorts before "wp2" and names need
  	  	// equal-width numbers to keep path order.
  	  	System.Comparison<GameObject> byName = delegate (GameObject x, GameObject y) 
	  	{
  			return string.Compare(x.name, y.name);
  		};
  		System.Array.Sort (movetoPoints, byName);
  	  if (lookAtGroup != null)
  	  	{
  	  		  //look at points sort
  	  	  lookAtPoints = new GameObject[lookAtGroup.GetChildCount()];
      	  var l = 0;
          foreach (Transform child in lookAtGroup) 
      		  {

        		 if (l < lookAtGroup.GetChildCount())
       	 			{
       	 			 lookAtPoints[l] = child.gameObject;
       	     		l += 1;
       				}
      		  }
            System.Comparison<GameObject> lookAtByName = delegate (GameObject x, GameObject y) {
                return string.Compare(x.name, y.name);
            };
            System.Array.Sort (lookAtPoints, lookAtByName);
  	  	}

      // currentPoint must be inside the array here; Update's first arrival then advances from this
      // waypoint.
      TargetWaypoint = movetoPoints[currentPoint].transform;
      transform.position = TargetWaypoint.position;
      stopwaypoint = movetoPoints[currentPoint].name;
    }
             
    	/// <summary>
    	/// goToNextWayPoint increments first, so the object heads for point + 1: SetNextWayPoint(3)
    	/// targets index 4.
    	/// </summary>
    	public virtual void SetNextWayPoint (int point)
        	{
             //this handles resetting all the cover cam bools
             WPtype = "n";
        		CoverStop = false;
      			currentPoint = point;
      			GGF.CurrentPoint = point;
      			goToNextWayPoint();
    		}
      	  
      	/// <summary>
      	/// Releases a cover stop by resetting the main camera's DollyPopCam and clearing CoverStop,
      	/// then advances one waypoint.
      	/// </summary>
      	public virtual void triggerNext()
      	 {
        	WPtype = "n";
        	((DollyPopCam)MainCam.GetComponent(typeof(DollyPopCam))).ResetPosition();
        	CoverStop = false;
        	goToNextWayPoint();
      	}
        
        	public virtual int getPlayerSpeed()
        	{
            return PlayerSpeed;
        	}
        
        	public virtual void SetPlayerSpeed (float speed)
        	{
          
          // The cast truncates, so 6.9 becomes 6; BaseSpeed changes as well, so later plain and
          // boost waypoints use the new value.
          BaseSpeed = (int)speed;
          PlayerSpeed = (int)speed;
        	GGF.PlayerSpeed = PlayerSpeed;
        	}
      
        	public virtual void byPassLookAt (GameObject LookAtMe, bool OnOff)
        	{
          		if (OnOff)
          		{//turn bypass on at given point
          			BypassLookPoint = LookAtMe;
          			BypassLookAt = true;	
          		}
             else//turn off
             {
              BypassLookAt = false;
            }
        	}

        	public virtual int GetPointLength()
        	{
            return stopwaypoint.Length;
        	}
      
     /// <summary>
     /// Unlike SetNextWayPoint, this snaps onto waypoint point first, so travel starts there and
     /// heads for point + 1.
     /// </summary>
     public virtual void SetWayPoint(int point)
    {
      currentPoint = point;
      GGF.CurrentPoint = point;
      WPtype = "n";
      CoverStop = false;
      transform.position = movetoPoints[currentPoint].transform.position;
      goToNextWayPoint();
    }
      public virtual void goToNextWayPoint ()
    {
      // Reaching an index equal to the child count ends the path: GGF.CurrentPoint takes the count
      // and TargetWaypoint stays on the last waypoint, so later calls do nothing.
      if (currentPoint < wayPointGroup.GetChildCount())
      	{currentPoint = currentPoint + 1;
      if (currentPoint == wayPointGroup.GetChildCount())
          {   currentPoint = wayPointGroup.GetChildCount(); 
           GGF.CurrentPoint = currentPoint;} //disconnect to end game

          else
              {
                // Later assignments win: a look-at point replaces the default facing, and the
                // bypass point replaces both when a look-at group exists.
                if (finalboss)
                    rotation = Quaternion.LookRotation(centerbossPoint.transform.position - transform.position);
                else
                    rotation = Quaternion.LookRotation(movetoPoints[currentPoint].transform.position - transform.position);
                if ((lookAtGroup) && (!BypassLookAt))
                    rotation = Quaternion.LookRotation(lookAtPoints[currentPoint].transform.position - transform.position);
                if ((BypassLookAt) && (lookAtGroup))
                    rotation = Quaternion.LookRotation(BypassLookPoint.transform.position - transform.position);
                TargetWaypoint = movetoPoints[currentPoint].transform;
                stopwaypoint = movetoPoints[currentPoint].name;
                // Index 3 of the name is the type: "pt_c1" gives "c". The codes c, x, l, r and b
                // make a cover stop, and z, q and w allow stopping. The codes d and s move at
                // BaseSpeed + SpeedBoost without stopping, which is 9 with the defaults 4 + 5. Any
                // other character only sets WPtype.
                if (stopwaypoint.Length >= 4)
                {
                    WPtype = (stopwaypoint[3]).ToString();
                    Debug.Log("WayPoint" + WPtype.ToString());

                    if (WPtype == "c")
                    {
                        CoverStop = true;
                        canStop = false;
                    }
                    if (WPtype == "x")
                    {
                        CoverStop = true;
                        canStop = false;
                    }
                    if (WPtype == "l")
                    {
                        CoverStop = true;
                        canStop = false;
                    }
                    if (WPtype == "r")
                    {
                        CoverStop = true;
                        canStop = false;
                    }
                    if (WPtype == "b")
                    {
                        CoverStop = true;
                        canStop = false;
                    }
                    if (WPtype == "z")
                    {
                        CoverStop = false;
                        canStop = true;
                    }
                    if (WPtype == "q")
                    {
                        CoverStop = false;
                        canStop = true;
                    }
                    if (WPtype == "w")
                    {
                        CoverStop = false;
                        canStop = true;
                    }
                    if (WPtype == "d")
                    {
                        CoverStop = false;
                        PlayerSpeed = BaseSpeed;
                        PlayerSpeed = BaseSpeed + SpeedBoost;
                        canStop = false;
                    }
                    if (WPtype == "s")
                    {
                        CoverStop = false;
                        PlayerSpeed = BaseSpeed;
                        PlayerSpeed = BaseSpeed + SpeedBoost;
                        canStop = false;
                    }
                    GGF.PlayerSpeed = PlayerSpeed;
                }
                else
                {
                    // Names shorter than four characters mean plain travel: base speed, type "n"
                    // and every cover-pressed flag cleared.
                    canStop = true;
                    PlayerSpeed = BaseSpeed; //set to the base speed after point o
                    GGF.PlayerSpeed = PlayerSpeed;
                    WPtype = "n";
                    StopAndPopCam.lcoverPressed = false;
                    StopAndPopCam.rcoverPressed = false;
                    StopAndPopCam.ccoverPressed = false;
                    StopAndPopCam.wcoverPressed = false;
                    StopAndPopCam.qcoverPressed = false;
                    GGF.coverPressed = false;
                }
          }//end full else
        }
    } //end gotonextwaypoint
     /// <summary>
     /// This retargets without turning or reading the waypoint type, so the flags and speed stay as
     /// the last typed waypoint left them.
     /// </summary>
     public virtual void goToLeftWaypoint ()
   {
    if (currentPoint < wayPointGroup.GetChildCount())
    	{currentPoint = currentPoint + 1;}
      if (currentPoint == wayPointGroup.GetChildCount())
          {   currentPoint = wayPointGroup.GetChildCount(); } //disconnect to end game
          else
          {
          TargetWaypoint = movetoPoints[currentPoint].transform;
          stopwaypoint = movetoPoints[currentPoint].name;
      }
    }
     public virtual void goToRightWaypoint ()
     {
        	if (currentPoint > 0)
        		{currentPoint = currentPoint - 1;}
            TargetWaypoint = movetoPoints[currentPoint].transform;
        	stopwaypoint = movetoPoints[currentPoint].name;
     }
      /// <summary>
      /// Movement halts only while PathCam.incover is set on a waypoint where canStop is true, and
      /// nothing moves while GGF.dying is set.
      /// </summary>
      public virtual void Update()
      {
      //movement stuff
      if  ((PathCam.incover)&&(canStop))
      {
      MoveMe = false;
      }
      else
      {
      MoveMe = true;
      }

        	if (!GGF.dying)
        	{
          if (MoveMe)
            {
              float dis = Vector3.Distance(transform.position,TargetWaypoint.position);
    
                //dont push player forward if distance is 0.
                if(dis > 0 )
                {
                    if (finalboss)
                        rotation = Quaternion.LookRotation(centerbossPoint.transform.position - transform.position);
                    if ((lookAtGroup != null) && (!BypassLookAt))
                        rotation = Quaternion.LookRotation(lookAtPoints[currentPoint].transform.position - transform.position);
                    if (BypassLookAt)
                        rotation = Quaternion.LookRotation(BypassLookPoint.transform.position - transform.position);

                    if (StopAndPopCam.wcoverPressed == false)
                        {
                        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
                        // A fraction of deltaTime * PlayerSpeed / dis moves about PlayerSpeed
                        // units per second: with dis 10, speed 4 and a 0.02 s frame, t is 0.008
                        // and the step is 0.08. Once t reaches 1 the object lands on the target
                        // and dis becomes 0.
                        transform.position = Vector3.Lerp (transform.position, TargetWaypoint.transform.position, Time.deltaTime * PlayerSpeed/dis);
                        }
                 }
            else 
            	{
            		// A cover stop holds here until SetNextWayPoint, SetWayPoint or triggerNext
            		// clears CoverStop.
            		if(!CoverStop)//if cover stop is now false then we can goto next way point.
            	{goToNextWayPoint();}
            	
            	}
            }
          }
        }
  }
