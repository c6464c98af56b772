using UnityEngine;
using System.Collections;

//  ------------------------------------------------------------------
//	Simple Weapon Code
//  ------------------------------------------------------------------
[System.Serializable]
public class SimpleGun : MonoBehaviour {
	public string GunName;
	public GameObject[] allBullets;			// contains all bullets loaded
	public Transform bulletGroup;
	public int gunMode = 1;
	public int Bullets = 10;				// current loaded bullets
	public int ClipSize = 10;				// maximum amount of bullets possible in a clip
	public bool gunActive;					// lets the player know if their able to fire or not
	public int shotSpeed = 50;				// the muzzle velocity of the gun
	public bool reloadable = true;			// if the gun can reload
	public float firedelay = 0.5f;			// delay between shots
	public float lastfire;					// time since the last shot was fired
	public int TexSize = 25;				// spacing between bullets
	public Texture crosshair;
	public AudioClip shotSfx;
	public AudioClip altshotSfx;
	public AudioClip reloadSfx;
	public Texture bullet;					// bullet overlay
	public Texture fireOverlay;
	public Texture bgright;
	//concealed components
	public Transform theplayer;				// needed if the player moves around
	public Transform playerbullet;			// bullet that gets spawned
	private GameObject spawnPt; 			// bullet spawns from this object
	//offsets
	public int xoffset;
	public int xmoffset;
	public int yoffset;
	//fade parameters
	private float alpha;
	private float originalFov;
	private bool fading;

	//misc
	public bool canfire = true;
	//load up everything needed
	virtual public void Start()
	{
		Cursor.visible = false;
		allBullets = new GameObject[bulletGroup.GetChildCount()];
		int i = 0;
		foreach(Transform child in bulletGroup)
		{
			if(i < bulletGroup.GetChildCount())
			{
				allBullets[i] = child.gameObject;
				i++;
			}
		}
		// The clip size always becomes the bulletGroup child count, replacing inspector values.
		ClipSize = i;
		Bullets = i;
	}
	
	
	// bullet flare effect
	virtual public IEnumerator Fade(float fadeTime, bool fin)
	{
		if (fading)
			yield break;
		fading = true;
		float t = 0;
		while(t < 1.0f) 
		{
			t += Time.deltaTime / fadeTime;
			// Field of view shrinks cumulatively during the flash and is restored to originalFov
			// at the end. The fading flag keeps flashes from overlapping.
			Camera.main.fieldOfView = Camera.main.fieldOfView - (t / 5);
			// With fin false, alpha runs from 1 to 0 over fadeTime.
			alpha = Mathf.Clamp01((!fin) ? (1 - t) : (t));
			yield return null;
		}
		fading = false;
		Camera.main.fieldOfView = originalFov;
	}
	
	//toggle on when they have the weapon
	virtual public void ToggleOn()
	{
		gunActive = true;
	}
	
	//toggle off when they lose the weapon
	virtual public void ToggleOff()
	{
		gunActive = false;
	}
	
	//player can fire
	virtual public void canFire(bool yes)
	{
		if(yes)
			canfire = true;
		else
			canfire = false;
	}
	
	// code for shooting bullets
	virtual public void Update()
	{
		lastfire += 1 * Time.deltaTime;			//	Firedelay needs updating every frame
		if(gunActive && canfire && !GGF.gamePaused && !GGF.dying)
		{
			// Mode 1 shifts aim 128 px toward screen centre: right when the cursor is on the left
			// half, left otherwise. Modes 2 to 4 fix the shift right, left or up.
			if(GGF.MouseMode == 1)
			{
				//xoffset difference on screen
				if(Input.mousePosition.x < Screen.width/2)
				{
					xoffset = 128;
					xmoffset=128;
					yoffset = 0;
				}
				if(Input.mousePosition.x >= Screen.width/2)
				{
					xoffset = -128;
					xmoffset=-128;
					yoffset = 0;
				}
			}
			if(GGF.MouseMode == 2)
			{
				xoffset = 128;
				xmoffset=128;
				yoffset = 0;
			}
			if(GGF.MouseMode == 3)
			{
				xoffset = -128;
				xmoffset=-128;
				yoffset = 0;
			}
			if(GGF.MouseMode == 4)
			{
				xoffset = 0;
				xmoffset=0;
				yoffset = 128;
			}
			
			if(Input.GetMouseButton(0))									//	If user holds down fire button...
			{
				if(Bullets > 0)											//	And we have some bullets...
				{
					if(!(lastfire <= firedelay)&& !GGF.coverPressed)		//	And we're off the throttle...
					{
						StartCoroutine(Fade(0.1f,false));
						// Decrementing first makes Bullets the pool index for this shot: a
						// 10-bullet clip uses slots 9 down to 0, each once per clip.
						Bullets--;										//	Unload this bullet...
						GetComponent<AudioSource>().PlayOneShot(shotSfx);						//	Play the firing sound
						
						Ray shootRay = Camera.main.ScreenPointToRay(new Vector3(xoffset + Input.mousePosition.x, yoffset + Input.mousePosition.y, Input.mousePosition.z));	//	Create a line representing our shot
						RaycastHit hit = new RaycastHit();				//	Data for what our raycast hit is stored here
						// A miss within 500 units still spends a round and resets the delay, but
						// launches no bullet.
						if(Physics.Raycast(shootRay, out hit, 500))		//	If our raycast indeed connects with something...
						{
							if(!spawnPt)									//	If we don't know where we spawn bullets from, find out
								spawnPt = GameObject.Find("gun");
							allBullets[Bullets].transform.position = spawnPt.transform.position;	//	Position the next bullet at thespawn point
							allBullets[Bullets].transform.rotation = Quaternion.identity;			//	Reset rotation
							allBullets[Bullets].transform.LookAt(hit.point);						//	Rotate the new bullet to point in the same direction the player shot
							allBullets[Bullets].GetComponent<Rigidbody>().WakeUp();					
							allBullets[Bullets].GetComponent<Rigidbody>().isKinematic = false;		//	Allow the bullet to actually fly
							allBullets[Bullets].GetComponent<Rigidbody>().velocity = allBullets[Bullets].transform.forward * shotSpeed; //	Fire!
						}
						lastfire = 0;	//	Reset throttle
					}
				}
				else if(reloadable) //Reload
					StartCoroutine(Reload());
			}
		}
		if(lastfire > 60) // Prevent the value from getting too large
			lastfire = 0;
	}
	
	//  ---------------------------------------------
	//		Reload code
	//  ---------------------------------------------
	virtual public IEnumerator Reload()
	{
		yield return new WaitForSeconds(0.5f);
		// Held fire on an empty clip starts a Reload every frame; this check lets only the first
		// one refill and play the sound.
		if(Bullets == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(reloadSfx);
			Bullets = ClipSize;						//	Reload!
		}
	}
	
	virtual public void OnGUI()
	{
		if(!GGF.gamePaused)
		{
			float rx = Screen.width/GGF.nw;
			float ry = Screen.height/GGF.nh;
			// Scales GUI laid out at GGF.nw by GGF.nh up to the real screen.
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
			if(gunActive)
			{
				// GUI y grows downward, hence Screen.height minus mouse y; subtracting 32 centres
				// the 64 px crosshair.
				GUI.DrawTexture(new Rect(xmoffset + Input.mousePosition.x-32, Screen.height - Input.mousePosition.y-32 - yoffset,64,64), crosshair);
				// The group width TexSize*Bullets clips the 256 px strip: 4 bullets at 25 show 100
				// px.
				GUI.BeginGroup(new Rect(Screen.width - 250,5,TexSize*Bullets,64));					//	Bullet display
				GUI.DrawTexture(new Rect(0,0,256,64), bullet, ScaleMode.ScaleToFit);
				GUI.EndGroup();	
				Color sd = GUI.color;
				sd.a = alpha;
				// Overlay alpha applies to the flash only, then resets to 1 so later GUI draws are
				// opaque.
				GUI.color = sd;			
				GUI.DrawTexture(new Rect(0,0, GGF.nw, GGF.nh), fireOverlay, ScaleMode.StretchToFill,true);			
				Color ds = GUI.color;
				ds.a = 1.0f;
				GUI.color = ds;
			}
		}
	}
	virtual public void Main(){
		originalFov = Camera.main.fieldOfView;
	}
}
