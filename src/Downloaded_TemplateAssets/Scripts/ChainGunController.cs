using UnityEngine;

/// <summary>
/// chaingun controller, what view camera looks at etc . . .
/// </summary>
[System.Serializable]
public class ChainGunController : MonoBehaviour
{	
	/// <summary>
	/// The model is not used by the code shown here.
	/// </summary>
	public GameObject ChainGun;			// the chaingun model
	/// <summary>
	/// Turret pivot that yaws toward the mouse hit point; must be assigned, because Update reads it
	/// every active frame.
	/// </summary>
	public Transform ChainRTPoint;   	//		
	
	
	/// <summary>
	/// Camera waypoints in order, left to right; index 0 is where the view starts.
	/// </summary>
	public Transform[] LookPoints;		//is the current point cam is looking at, this is the waypoint of the cam
	public int currentPoint;
	
	public GameObject Player;
	
	//we cant use hoverstates so we use coverstates 
	private Texture lCover;				//button covers for input left right movement of chaingun
	private Texture rCover;				//button cover right
	public Texture leftbutton;			//GUI backgroundBase ImageLeft;
	public Texture rightbutton;			//GUI backgroundBase ImageRight
	public Texture centerbuttondark;	//dark covers for rt notify input was recieved
	public GUIStyle TetherStyle;		//custom style
	public Texture ib2;					//button cover for pressed input detection
	
	
	public bool alcoverPressed = false;
	public bool arcoverPressed = false;
	
	public Vector3 mousePos;			//delta of mouse pos for rotation
	public Vector3 worldPos;			//look postion in virtual world
	public Vector3 flatVectorToTarget;	//forcing a y zero delta in rotation
	public float rotationDamping = 3.5f;//how fast the rotation occurs
	
	public Quaternion rotation;			//to, from damping
	public Quaternion rotationm;		//to, from damping
	
	public bool isActive = false;		//flag to kick this controller on, it is off by default this way its close to start for background setup
	
	public GameObject Dolly;			//the camera to move 
		
	public RaycastHit hit;				//so we can actually reference it, also resets the worldpos if not hit
	
	public virtual void  Awake (){
	//preload
	 	lCover = leftbutton;	//GUI backgroundBase ImageLeft;
		rCover = rightbutton;	//GUI backgroundBase ImageRight
		
		Dolly = GameObject.FindGameObjectWithTag("Dolly");				
	}//preload
	
	/// <summary>
	/// Turns the gun on and disables the dolly path and the camera scripts so they don't also move
	/// this transform; isActive is set last so Update only aims once that is done.
	/// </summary>
	public virtual void  Activate (){        
				
		((Gun)gameObject.GetComponent (typeof(Gun))).ToggleOn();		//turn on the weapon in the cam
		//turn off any other stuff in the cam
		
		((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).enabled = false;
		((StopAndPopCam)gameObject.GetComponent(typeof(StopAndPopCam))).enabled = false;
		((DollyPopCam)gameObject.GetComponent(typeof(DollyPopCam))).enabled = false;
		
		
		
		isActive = true;
		//start it			
		
    }//start
	
	public bool turn = false;
	public bool turnl = false;
	
	/// <summary>
	/// Step index for the left and right buttons; kept apart from currentPoint and only changed by
	/// one per press.
	/// </summary>
	public int tp;
	
	/// <summary>
	/// Clamps to 0..LookPoints.Length-1, e.g. 7 with five points becomes 4 and -2 becomes 0.
	/// </summary>
	public virtual void SetLookPoint ( int point  ){
	
		if(point > LookPoints.Length - 1)currentPoint = LookPoints.Length - 1; 
		else if(point<0) 
				currentPoint = 0;
		else
			currentPoint = point;		
				
	}
	
	//ok here we go
	public virtual void  Update (){

		if (isActive) {
			//force look point
			
			rotation = Quaternion.LookRotation (LookPoints[currentPoint].position-this.transform.position);			//look at waypoint
			// Eases a fraction of the remaining angle each frame: at 60 fps with damping 3.5,
			// about 6% of the gap.
			this.transform.rotation = Quaternion.Slerp (this.transform.rotation, rotation, Time.deltaTime * rotationDamping);		
			
			var ray= Camera.main.ScreenPointToRay(new Vector3 (Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.z));
			// This local hides the public worldPos field; when the ray misses, the turret aims at
			// the world origin.
			Vector3 worldPos = new Vector3(0,0,0);
		
			
			if(Physics.Raycast (ray, out hit,200)){
				

				worldPos = hit.point;
				
				
			}
			
			

			var vectorToTarget = worldPos-ChainRTPoint.position;		//get the rt direction
			// Zeroing y keeps the turret turning only around the vertical axis.
			vectorToTarget.y = 0;										//cancel the x axis
			
			var targetRotation= Quaternion.LookRotation(vectorToTarget);		//look at correct direction with no x axis shift
				
			
			ChainRTPoint.rotation = Quaternion.Slerp(ChainRTPoint.rotation, targetRotation, Time.deltaTime*rotationDamping);	//ok smooth look
			
			
		 
		
			if(alcoverPressed)
			{
				lCover = centerbuttondark;		//GUI.
		
				// The latch makes one press step once; holding does nothing more until release
				// clears it.
				if(turn == false){
					turn = true;	
					if(tp > 0){
						tp-=1;
						SetLookPoint(tp);
					
					}
				}
	
				
			}else {
				lCover = leftbutton;	//GUI.  backgroundBase ImageLeft 
				turn = false;
			}
			
			
	
			if(arcoverPressed)
			{
				rCover = centerbuttondark;  	//GUI.  backgroundBase ImageLeft
				
				if(turnl == false){
					turnl = true;
					
					// Stops at the last index so the right button never runs past the waypoint
					// list.
					if(tp < LookPoints.Length - 1){
					tp +=1;
					
					SetLookPoint(tp);
					
					}
				}
				
				
			}else {
				rCover = rightbutton; 			//GUI.  backgroundBase ImageRight
				turnl = false;
			}
			
			
		}	
		
	}//update
	
	

	
	//gui bank controls for the chaingun
	
	public virtual void  OnGUI (){
	
		if(!GGF.gamePaused && GGF.PlayerAlive){

			//camera resolution scaling for aspect
			var resol = Screen.width/GGF.nw;
			var resolh = Screen.height/GGF.nh;
			GUI.matrix = Matrix4x4.TRS( new Vector3( 0, 0, 0), Quaternion.identity, new Vector3( resol, resolh, 1 ) );
		
			// Cleared only on the Repaint pass, so a non-repaint GUI pass in the same frame does
			// not drop a held press before Update reads it.
			if(GUI.RepeatButton(new Rect(0,GGF.nh-100,100,100),ib2,TetherStyle))alcoverPressed = true;
				else if(Event.current.type == EventType.Repaint)alcoverPressed = false;
			
			
			if(GUI.RepeatButton(new Rect(GGF.nw-100,GGF.nh-100,100,100),ib2,TetherStyle))arcoverPressed = true;
				else if(Event.current.type == EventType.Repaint)arcoverPressed = false;
			
			//draw them
			GUI.DrawTexture(new Rect( 10, GGF.nh - 100,92,92 ), lCover,ScaleMode.StretchToFill ,true);
			GUI.DrawTexture(new Rect( GGF.nw - 100, GGF.nh - 100,92,92 ), rCover ,ScaleMode.StretchToFill ,true);
			
		 }	
		 
	 }//ongui
	 
	 public ChainGunController (){
		rotationDamping = 3.5f;
	}
	 
	 public virtual void  Main (){
		  hit.point = new Vector3(0.0f, 0.0f, 0.0f);
	 }
}
