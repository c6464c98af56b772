/*
 * Lowers the camera into cover while space or the on-screen cover button is held, and raises it
 * again on release. The clip is refilled once during each cover. The button counts only after the
 * left mouse button has been held longer than delay with the pointer inside ccrect. The camera
 * drops at moveDown per second down to 0.5 and rises at moveSpeed per second up to 1.5.
 */
using UnityEngine;

[System.Serializable]
public class CoverCam : MonoBehaviour
{
	

		public AudioClip reloadSfx;
		public Texture coverbutton;
    	public Texture coverbuttondark;
  
    
   private Texture updownCover;
        
		public static bool incover;
        public static bool coverPressed;
        public int moveSpeed = 4;
		public int moveDown = -5;
		public int covertick;
		public Texture ib;
		public GUIStyle TetherStyle; 
	
		
		public Rect ccrect = new Rect(0, 0, 128, 128);
	
	
	 public float delay = 0.3f;
     private float clickTime = 0.0f;

	public virtual void Start()
	{
		
		updownCover = coverbutton;
	}
	
   
	public virtual void Update()
	{
		if (!GGF.gamePaused)
		{
			if (Input.GetMouseButton(0))
		{
		  // Recording the press time means a tap shorter than delay, 0.3 seconds by default, never
		  // counts as cover.
		  if (Input.GetMouseButtonDown(0))
			  clickTime = Time.time;
   
		  if (Time.time - clickTime > delay)
		  {
			   
		   coverPressed = true;
		  }
		}
		else
		{
			coverPressed = false;		
		}
			
		   	// A long press outside the bottom-left square is cancelled here.
		   	if (ccrect.Contains(new Vector2(Input.mousePosition.x, Input.mousePosition.y)) && coverPressed)
		{
		   coverPressed = true;
			
		}
		else
		{
			coverPressed = false;		
		}
			
		
		
		if ((Input.GetButton("space") || coverPressed))
		{
		// At or below 0.5 nothing changes, so covertick stops advancing and incover keeps its last
		// value.
		if (transform.position.y <= 0.5)
		{
			
		}else{
			// The reload runs on the sixth frame spent moving down. covertick only resets when
			// cover ends, so the reload cannot repeat within one cover.
			if (covertick == 6)
			{
				if (GGF.pbullets != GGF.ClipSize)
				{
				GetComponent<AudioSource>().PlayOneShot(reloadSfx);
				GGF.pbullets = GGF.ClipSize;
				}
				
			}
			incover = true;
			covertick += 1;
				
			var ydrop = (transform.position.y + moveDown*Time.deltaTime);
			var pos = transform.position;
			
			pos.y = ydrop;
			transform.position = pos;
			updownCover = coverbuttondark;
			}
		}else{
			incover = false;
			covertick = 0;
			// The texture goes back to the light version only while the camera is still rising.
			if (transform.position.y >= 1.5)
			{
				
			}else
			{
			var yrise = (transform.position.y + moveSpeed*Time.deltaTime);
			var pos = transform.position;
			pos.y = yrise;
			transform.position = pos;
			updownCover = coverbutton;
			}
			
		}
		
		
		}
		
	
	}
	
	public virtual void OnGUI()
	{
		
		if (!GGF.gamePaused)
		{
		var ratiox = Screen.width / GGF.nw;
		var ratioy = Screen.height / GGF.nh;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity,new Vector3(ratiox, ratioy, 1));
		

			GUI.DrawTexture(new Rect(10,GGF.nh - 0 - 128 - 7,128, 128), updownCover, ScaleMode.StretchToFill,true);
		}
	}

	public virtual void Main(){	}
}
