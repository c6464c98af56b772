using UnityEngine;

[System.Serializable]
public class CommanderBattlePath : MonoBehaviour {
	
	public bool finalboss;
	public Transform centerbossPoint;
	public int SpeedBoost;
	//the Object that the camera will point at (player)
	public Transform LookAt;
	
	public bool MoveMe = true;
	
	public bool CoverStop;
	
	//The parent Transform, to access the WayPoints (same Transform group used for AI paths)
	public Transform wayPointGroup;
	
	//an array of GameObjects to read from for target points
	private GameObject[] movetoPoints;
	
	
	//the current target waypoint the script is moving towards
	private Transform TargetWaypoint;
	
	//the current point, this is the waypoint we want to get to
	public int currentPoint = 0;
	
	//the get look dampening value, higher value = smoother but slower
	public float rotationDamping = 1.5f;
	
	//the direction that the camera will face
	public Quaternion rotation;
	
	private bool canStop = true;
	
	public string stopwaypoint;
	
	/// <summary>
	/// Static, so one waypoint type is shared by every instance; each triggered move resets it to
	/// "n".
	/// </summary>
	[System.NonSerialized]
	public static string WPtype = "n";
	
	/// <summary>
	/// Waypoints are the children of wayPointGroup in hierarchy order; the camera starts placed on
	/// waypoint currentPoint.
	/// </summary>
	public virtual void Start () {
		//set the rotation to the starting rotation so we can dynamically change it later if needed
		rotation = transform.rotation;
		
		//make the array size of our WayPoint Transform grouping
		movetoPoints = new GameObject[wayPointGroup.GetChildCount()];
		
		
		//Declare and set a new integer count and start counting at the value 0
		var i = 0;
		//foreach (new Transform child object in the Group transform object ) (This will count the amount of child objects)
		foreach (Transform child in wayPointGroup)
		{
			//if the waypoint array index position is less than the size of the Group Transform child count
			if (i < wayPointGroup.GetChildCount()){
				//set the waypoint array that same count - 1 to the active child game object
				movetoPoints[i] = child.gameObject;
				//add 1 to the count after the amount of child objects has been counted (To start on the first child object)
				i +=1;
			}
		}
			
		//set the current waypoint Transform the script is aiming towards to the first waypoint array object in the array
		TargetWaypoint = movetoPoints[currentPoint].transform;
		
		//set the start position of the camera to the first waypoint the script should be aiming towards
		transform.position = TargetWaypoint.position;
		
		//check the name of the waypoint child game object, see if it ends in an _L or _R;
		stopwaypoint = movetoPoints[currentPoint].name;
		
		//dynamicall set the camera to move in the direction that the player will move
		Vector3 _move = TargetWaypoint.transform.position - transform.position;
	}
	
	/// <summary>
	/// Sets the point, then advances, so the target becomes point + 1 without moving the camera;
	/// any cover wait is cleared first.
	/// </summary>
	public virtual void SetNextWayPoint (int point) {
	
		WPtype="n";
		CoverStop = false;
			
		currentPoint = point;
		
		goToNextWayPoint();
		
	}
	
	public virtual void triggerNext () {
	
		WPtype = "n";
		CoverStop = false;
		
		goToNextWayPoint();
		
	}
	
	/// <summary>
	/// Jumps the camera onto point, then advances, so it heads for point + 1.
	/// </summary>
	public virtual void SetWayPoint (int point) {
		currentPoint = point;
		// return to Normal
		WPtype = "n";
		CoverStop = false;
		
		//jump camera to next point
		transform.position = movetoPoints[currentPoint].transform.position;
		
		//find the nextpoint name etc to set the 
		goToNextWayPoint();
	}
	
	/// <summary>
	/// Advancing past the last child leaves currentPoint equal to the child count and keeps the old
	/// target, so the camera settles on the last waypoint.
	/// </summary>
	public virtual void goToNextWayPoint () {
		//if the current point is less than the amount of points in the group
		if (currentPoint < wayPointGroup.GetChildCount()) {
			//add one to the current point so we are moving in due course to the last point
			currentPoint +=1;
			//if the current point is the same as the amount of points in the group
			if (currentPoint == wayPointGroup.GetChildCount()) {
				//set the current point to the value of the amount of children in the group
				currentPoint = wayPointGroup.GetChildCount();
			} else {
				// Aims the camera at centerbossPoint from its current position, before the target
				// changes.
				rotation = Quaternion.LookRotation(centerbossPoint.transform.position - transform.position);
				//set the targetwaypoint to the current point in the moving group
				TargetWaypoint = movetoPoints[currentPoint].transform;
		
				//check the child object name for L or R (to set a blocker for the player to check and easily get from the others
				
					stopwaypoint = movetoPoints[currentPoint].name;
					// Only four-character names carry a type, in their fourth character, e.g.
					// "wp3c" gives "c". c, l, r and b hold the camera at the point and stop cover
					// from pausing the move; z does the opposite. Matching is case-sensitive, and
					// any other letter keeps the previous flags.
					if (stopwaypoint.Length == 4) {
						WPtype = stopwaypoint[3].ToString();
							print("WayPoint" + WPtype.ToString());
						
						if (WPtype == "c") {
							CoverStop = true;
							canStop = false;
						}
						if (WPtype == "l") {
							
							CoverStop = true;
							canStop = false;
						}
						if (WPtype == "r") {
							CoverStop = true;
							canStop = false;
						}
						if (WPtype == "b") {
							canStop = false;
							CoverStop = true;
						}
						if (WPtype == "z") {
							CoverStop = false;
							canStop = true;
						}
					} else {
							// Any other name length returns to normal: speed 4 and all cover
							// buttons released.
							canStop = true;
							GGF.PlayerSpeed = 4;
						WPtype = "n";
						StopAndPopCam .lcoverPressed = false;
						StopAndPopCam.rcoverPressed = false;	
						StopAndPopCam.ccoverPressed = false;	
						GGF.coverPressed = false;
					}
				}	
			}
		}
	
	/// <summary>
	/// Steps forward like goToNextWayPoint, but leaves rotation, WPtype and the cover flags
	/// untouched.
	/// </summary>
	public virtual void goToLeftWaypoint () {
		//if the current point is less than the amount of points in the group
		if (currentPoint < wayPointGroup.GetChildCount())
			//add one to the current point so we are moving in due course to the last point
			currentPoint+=1;
		//if the current point is the same as the amount of points in the group
		if (currentPoint == wayPointGroup.GetChildCount()) {
			//set the current point to the value of the amount of children in the group
			currentPoint = wayPointGroup.GetChildCount();
		} else {
			//set the targetwaypoint to the current point in the moving group
			TargetWaypoint = movetoPoints[currentPoint].transform;
			//check the child object name for L or R (to set a blocker for the player to check and easily get from the others
			stopwaypoint = movetoPoints[currentPoint].name;
		}
	}
	
	/// <summary>
	/// Steps back, never below 0; at 0 it retargets waypoint 0.
	/// </summary>
	public virtual void goToRightWaypoint () {
		//if the current point is greater than 0, so not 0 or less than 0
		if (currentPoint > 0)
			//subtract -1 from the current point so we are moving in due course from the last point
			currentPoint -=1;
		//set the targetwaypoint to the current point in the moving group
		TargetWaypoint = movetoPoints[currentPoint].transform;
		//check the child object name for L or R (to set a blocker for the player to check and easily get from the others
		stopwaypoint = movetoPoints[currentPoint].name;

	}
	
	public virtual void Update () {
		// The camera pauses while the player is in cover, unless the current waypoint turned
		// canStop off.
		if(PathCam.incover && canStop) MoveMe = false;
		else MoveMe = true;
		
		// Because t is divided by distance, the camera moves (PlayerSpeed + SpeedBoost) *
		// deltaTime units per frame: 4 + 2 at 0.02 s is 0.12 units.
		if (!(GGF.dying) && MoveMe == true){
			//STORED THE DISTANCE BETWEEN They start and TARGET positions in a float
			float distance = Vector3.Distance (transform.position, TargetWaypoint.position);

			//IF the distance variable that stores the distance is bigger than 0 
			if (distance > 0){
				//SMOOTHLY appled the rotation of the camera local rotation with the stored direction and slow it down with the rotation damping 
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);

				//SMOOTHLY move the camera with time.deltatime (world time / game engines timing is finnicky and needs to be corrected to be equals across systems) and Multiply that by the playerspeed (amount of speed / 5 = 1 (if playerspeed is 5)) anddivide that by the distance (if the distance is further away the camera will naturally move faster to account for the distance)
				transform.position = Vector3.Lerp(transform.position, TargetWaypoint.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / distance);
			} else{
				// distance reaches exactly 0 because Lerp clamps t at 1. The path then advances
				// unless a cover waypoint holds it; triggerNext, SetNextWayPoint or SetWayPoint
				// release the hold.
				if (CoverStop == false){
					goToNextWayPoint();
				}
			
			}

		}
	}
	
	public virtual void Main () {
	}
}
