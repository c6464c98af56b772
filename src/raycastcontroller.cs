/*
 * Hides the system cursor, draws a crosshair texture at the mouse, and on a left click casts a ray
 * up to 6 units from the camera. A hit on a "train"-tagged collider calls hit() on its
 * stage_1_puzzle_hitbox. GGF.MouseMode selects the offsets at Start, and Pause stops clicks from
 * registering.
 */
using UnityEngine;

public class raycastcontroller : MonoBehaviour {
	
	public int xoffset;
	public int xmoffset;
	public int yoffset;
	public Texture crosshair;
	
	public bool paused = false; 
	// Use this for initialization
	public virtual void Start () {
		
		Cursor.visible=(false);
		
		if(GGF.MouseMode == 1)
		{
			// In mode 1 the sign depends on where the mouse starts: on the right half the offset
			// is -128, otherwise 128.
			if(Input.mousePosition.x >= Screen.width/2)
			{
				xoffset = -128;
			xmoffset =-128;
			yoffset = 0;
			}else{
			xoffset = 128;
			xmoffset =128;
			yoffset = 0;
			}
		}else if(GGF.MouseMode == 2){
		xoffset = 128;
		xmoffset =128;
		yoffset = 0;
		}else if(GGF.MouseMode == 3){
		xoffset = -128;
		xmoffset =-128;
		yoffset = 0;
		}else if(GGF.MouseMode == 4){
		xoffset = 0;
		xmoffset =0;
		yoffset = 128;
		}
	}
	
	public virtual void Pause() { paused = true; }
    public virtual void UnPause() { paused = false; }
	
	
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(paused == false)
		{
			if (Input.GetMouseButtonDown(0))
			{
			    Ray ray = Camera.main.ScreenPointToRay (new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z));
			    RaycastHit hit;
			    
			    if (Physics.Raycast (ray, out hit, 6))
			    {
			    	Debug.Log("Crane Controller Hit!!!!");
			    	
			    	if(hit.collider.gameObject.tag == "train")
			    	((stage_1_puzzle_hitbox)hit.collider.gameObject.GetComponent("stage_1_puzzle_hitbox")).hit();
			    }
			}
		}
	}
	
	public virtual void OnGUI()
	{
	
		// GUI y runs down from the top, so the mouse y is flipped. The -32 terms centre the
		// 64-pixel texture, and yoffset raises it.
		GUI.DrawTexture(new Rect(Input.mousePosition.x-32, (Screen.height-Input.mousePosition.y-32 - yoffset), 64, 64), crosshair);
		float heightScaleFactor = Screen.height/GGF.nh;
		float widthScaleFactor = Screen.width/GGF.nw;
		
		// This scale is set after the crosshair is drawn, so it does not resize the crosshair.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity, new Vector3(widthScaleFactor,heightScaleFactor,1));
		
	}
}
