/*
 * Draws left and right buttons in the bottom corners. Each frame it checks whether the held left
 * mouse button is inside either hit area and stores the results in lcoverPressed and
 * rcoverPressed. If either is pressed, GGF.coverPressed is set. A pressed button's texture
 * switches to its dark version.
 */
using UnityEngine;

[System.Serializable]
public class CarCam : MonoBehaviour
{
	

		public AudioClip reloadSfx;
		public Texture leftbutton;
    	public Texture leftbuttondark;
		public Texture rightbutton;
    public Texture rightbuttondark;
   private Texture lCover;
   private Texture rCover;
	public static bool incover;
		public static bool lcoverPressed;
		
		public static bool rcoverPressed;
        public static bool coverPressed;


		public int covertick;
		public Texture ib;
		public GUIStyle TetherStyle; 
	
		
		/// <summary>
		/// These are screen-pixel areas, and Input.mousePosition starts at the bottom left, so a
		/// 128-pixel square at the origin covers the bottom-left corner.
		/// </summary>
		public Rect ccrect = new Rect(0, 0, 128, 128);
		public Rect cyrect = new Rect(0, 0, 128, 128);
	
	 public float delay = 0.3f;
     private float clickTime = 0.0f;

	public virtual void Start()
	{
		lCover = leftbutton;
		rCover = rightbutton;
		
	}
	
   
	public virtual void Update()
	{
		if (!GGF.gamePaused)
		{
		   	if (Input.GetMouseButton(0) && ccrect.Contains(new Vector2(Input.mousePosition.x, Input.mousePosition.y)))
		{
		   lcoverPressed = true;
			   
			Debug.Log("Mouse Over Left Rect");
		}
		else
		{
			lcoverPressed = false;		
		}
			
		   	// Shifting x by Screen.width minus 128 moves the right corner onto cyrect. On a
		   	// 1280-wide screen, an x of 1200 becomes 48.
		   	if (Input.GetMouseButton(0) && cyrect.Contains(new Vector2(Input.mousePosition.x - Screen.width+128, Input.mousePosition.y)))
		{
		   rcoverPressed = true;
			
		}
		else
		{
			rcoverPressed = false;		
		}
			
			
			if (rcoverPressed || lcoverPressed)
			{
			GGF.coverPressed = true;
			}else
			{
			GGF.coverPressed = false;	
			}
		
			if (lcoverPressed)
			{
			lCover = leftbuttondark;
			}else
			{
			lCover = leftbutton;	
			}
		
						if (rcoverPressed)
			{
			rCover = rightbuttondark;
			}else
			{
			rCover = rightbutton;	
			}
		}
		
	
	}
	
	public virtual void OnGUI()
	{
		
		if (!GGF.gamePaused)
		{
		if (GGF.PlayerAlive)
		{
		
		
		var ratiox = Screen.width / GGF.nw;
		var ratioy = Screen.height / GGF.nh;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity,new Vector3(ratiox, ratioy, 1));
		

			// Sizes and positions are in GGF.nw by GGF.nh units, 10 in from the side and 7 up from
			// the bottom.
			GUI.DrawTexture(new Rect(10,GGF.nh - 0 - 128 - 7,128, 128), lCover, ScaleMode.StretchToFill,true);
			
			GUI.DrawTexture(new Rect(GGF.nw - 128 - 10, GGF.nh - 128-7,128, 128), rCover, ScaleMode.StretchToFill,true);
		}
		}
	}

	public virtual void Main(){	}
}
