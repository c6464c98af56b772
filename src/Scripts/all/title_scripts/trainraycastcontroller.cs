/*
 * Hides the system cursor and picks crosshair offsets from GGF.MouseMode. On each left click,
 * unless paused, it casts a ray from the main camera through the mouse. If the ray hits an object
 * tagged "train", it calls hit() on that object's trainhitbox. OnGUI draws the crosshair every GUI
 * pass.
 */
using UnityEngine;

[System.Serializable]
public class trainraycastcontroller : MonoBehaviour
{

    public GameObject Crane;
    public string Direction = "Left";
    public int xoffset;
    public int xmoffset;
    public int yoffset;
    public Texture crosshair;

    public bool paused = false;

	virtual public  void Start()
	{
		Cursor.visible = false;
				// In mode 1 the side is chosen once, at Start, from where the mouse is. On the
				// right half the offsets are -128, otherwise +128. Modes not listed keep the
				// values set in the inspector.
				if (GGF.MouseMode == 1) {
		if (Input.mousePosition.x >= Screen.width / 2) {
						xoffset = -128;
						xmoffset = -128;
						yoffset = 0;
				} else {
						xoffset = 128;
						xmoffset = 128;
						yoffset = 0;
				}
				} else if (GGF.MouseMode == 2) {
					xoffset = 128;
					xmoffset = 128;
					yoffset = 0;
				} else if (GGF.MouseMode == 3) {
					xoffset = -128;
					xmoffset = -128;
					yoffset = 0;
				} else if (GGF.MouseMode == 4) {
					xoffset = 0;
					xmoffset = 0;
					yoffset = 128;
				}
	}
	
	virtual public  void Pause()
	{
		paused=true;
	}
	
	virtual public  void UnPause()
	{
		paused=false;
	}

	virtual public  void Update()
	{


        if (paused==false)
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z));
                RaycastHit hit = new RaycastHit();

                // The ray only reaches 3 world units, so only nearby controls respond to clicks.
                if (Physics.Raycast(ray, out hit, 3))
                {
                    Debug.Log("Crane Controller Hit!!!!");

                    if (hit.collider.gameObject.tag == "train") ((trainhitbox)hit.collider.gameObject.GetComponent(typeof(trainhitbox))).hit();



                }

            }
          
	}



	virtual public  void OnGUI()
	{  
		
				// GUI y runs downward, so Screen.height minus the mouse y flips it. Subtracting 32
				// centres the 64-pixel texture, and yoffset lifts it higher.
				GUI.DrawTexture(new Rect(Input.mousePosition.x-32, (Screen.height - Input.mousePosition.y)-32-yoffset, 64, 64), crosshair);
				
				float ratioX = Screen.width / GGF.nw;
				float ratioY = Screen.height / GGF.nh;
	

				// Scales later GUI drawing by ratioX and ratioY, mapping the GGF.nw by GGF.nh
				// layout onto the real screen.
				GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(ratioX, ratioY, 1));
	


        

	}
}
