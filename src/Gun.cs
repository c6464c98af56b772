/*
 * Runs the player's mouse-aimed weapon. While the left button is held, each physics step spends
 * one pooled bullet object from the current weapon's group, raycasts from the offset cursor and
 * launches that bullet's rigidbody at the hit point. SetWeapon and AddClip rebuild the pool from a
 * child group and set Bullets and ClipSize to its child count. Reload refills or switches weapons
 * once a clip is empty, and the static MGClips counts spare clips for weapon 2. Fade drives the
 * alpha of a full-screen fire overlay, which OnGUI draws along with the crosshair, ammo HUD and
 * relic button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Gun : MonoBehaviour
{
	/// <summary>
	/// The per-weapon arrays (names, bullet groups, delays, sounds) are indexed by currentWeapon,
	/// so each needs an entry for every weapon number in use.
	/// </summary>
	public string[] GunNames;

	public GameObject[] allBullets;

	public Texture[] BulletClips;

	public int[] ClipSizes;

	public Transform[] bulletGroup;

	public float[] firedelay;

	public AudioClip[] bulletSounds;

	public int[] textSizes;

	public AudioClip[] ReloadSfxs;

	public int[] gunMode;

	public int currentWeapon;

	public GUIStyle GunStyle;

	public int Bullets = 10;

	public int ClipSize = 10;

	/// <summary>
	/// Spare clip count for weapon 2. It is static, so every Gun instance shares one value; AddClip
	/// adds to it and Reload spends it.
	/// </summary>
	[NonSerialized]
	public static int MGClips;

	public int bclip = 1;

	public bool gunActive;

	public int shotSpeed = 50;

	public bool POVbypass;

	public bool reloadable = true;

	public float lastfire;

	public Texture crosshair;

	public Texture fireOverlay;

	public Texture bgright;

	public Transform theplayer;

	public Transform playerbullet;

	private GameObject spawnPt;

	public int xoffset;

	public int xmoffset;

	public int yoffset;

	/// <summary>
	/// Opacity of the fire overlay, set by Fade and read in OnGUI.
	/// </summary>
	private float alpha;

	/// <summary>
	/// True while a Fade coroutine runs; any Fade started meanwhile exits at once.
	/// </summary>
	private bool fading;

	public int originalFov;

	public int FOVsetTo = 60;

	public GameObject MainCamera;

	public bool IsChainGun;

	public GameObject ChainGunMuzzleFlash;

	public GameObject ChainGun;

	public GameObject Relic;

	public bool SpecialAmmo;

	public bool canfire = true;

	/// <summary>
	/// Hit point of the last shot that hit something, returned by ReturnHitPoint; it stays (10,1,1)
	/// until the first hit.
	/// </summary>
	private Vector3 hitpoinnt = new Vector3(10f, 1f, 1f);

	public RaycastHit hit;

	public Rect b1;

	public Gun()
	{
		Bullets = 10;
		ClipSize = 10;
		bclip = 1;
		shotSpeed = 50;
		reloadable = true;
		FOVsetTo = 60;
		canfire = true;
		hitpoinnt = new Vector3(10f, 1f, 1f);
	}

	static Gun()
	{
	}

	public virtual void Start()
	{
		bool a = true;
		Relic = GameObject.FindGameObjectWithTag("relic");
		CheckY();
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		// With POVbypass the remembered FOV comes from FOVsetTo instead of the main camera.
		if (!POVbypass)
		{
			originalFov = (int)Camera.main.fieldOfView;
		}
		else
		{
			originalFov = FOVsetTo;
		}
		Cursor.visible = false;
		// With unlimited ammo the gun always starts on weapon 2; otherwise it starts on the
		// inspector's currentWeapon.
		if (GGF.UnlimitedAmmo == a)
		{
			SetWeapon(2);
		}
		else
		{
			SetWeapon(currentWeapon);
		}
	}

	public virtual void CheckY()
	{
		// Vertical aim offset in pixels, added to the cursor y for raycasts and subtracted when
		// drawing the crosshair; a MouseMode outside 0 to 2 leaves the previous value.
		if (GGF.MouseMode == 0)
		{
			yoffset = 128;
		}
		if (GGF.MouseMode == 1)
		{
			yoffset = 192;
		}
		if (GGF.MouseMode == 2)
		{
			yoffset = 0;
		}
	}

	public virtual void SetWeaponAndAmmo()
	{
	}

	public virtual void AddClip(int clipSize, int Weapon, bool changeTo, int ammotype)
	{
		// Spare clips grow even when changeTo is false; then only MGClips and SpecialAmmo change,
		// and the live pool keeps its tags.
		MGClips += clipSize;
		if (ammotype == 2)
		{
			SpecialAmmo = true;
		}
		if (changeTo)
		{
			allBullets = null;
			// The pool is rebuilt from the weapon's child bullets; for ammotype 2 each is retagged
			// EXPLODER, which hit boxes treat like a player bullet.
			allBullets = new GameObject[bulletGroup[Weapon].GetChildCount()];
			int a = 0;
			foreach (Transform item in bulletGroup[Weapon])
			{
				if (a < bulletGroup[Weapon].GetChildCount())
				{
					allBullets[a] = item.gameObject;
					if (ammotype == 2)
					{
						allBullets[a].gameObject.tag = "EXPLODER";
					}
					a++;
				}
			}
			// Clip size equals the child count, e.g. 30 children give a full clip of 30.
			ClipSize = a;
			Bullets = a;
			currentWeapon = Weapon;
			GetComponent<AudioSource>().PlayOneShot(ReloadSfxs[currentWeapon]);
		}
		StartCoroutine_Auto(Fade(0.3f, false));
	}

	public virtual void SetWeapon(int Weapon)
	{
		// Switching always drops special ammo.
		if (SpecialAmmo)
		{
			SpecialAmmo = false;
		}
		allBullets = null;
		allBullets = new GameObject[bulletGroup[Weapon].GetChildCount()];
		int a = 0;
		foreach (Transform item in bulletGroup[Weapon])
		{
			if (a < bulletGroup[Weapon].GetChildCount())
			{
				allBullets[a] = item.gameObject;
				// Bullets are retagged PBullet, overwriting EXPLODER tags set by AddClip, except
				// for weapon 3 and the chain gun, whose bullets keep their tags.
				if (Weapon != 3 && !IsChainGun)
				{
					allBullets[a].gameObject.tag = "PBullet";
				}
				a++;
			}
		}
		ClipSize = a;
		Bullets = a;
		currentWeapon = Weapon;
		GetComponent<AudioSource>().PlayOneShot(ReloadSfxs[currentWeapon]);
		StartCoroutine_Auto(Fade(0.3f, false));
	}

	public virtual IEnumerator Fade(float fadeTime, bool fin)
	{
		if (fading) yield break;
		fading = true;
		float t = 0;
		// t rises by deltaTime/fadeTime each frame, so with fadeTime 0.3 at 60 fps the overlay
		// goes from 1 to 0 in about 18 frames; fin true runs the ramp the other way.
		while (t < 1)
		{
			t += Time.deltaTime / fadeTime;
			alpha = Mathf.Clamp01((!fin) ? (1 - t) : t);
			yield return null;
		}
		fading = false;
	}

	public virtual void ToggleOn()
	{
		canfire = true;
		gunActive = true;
	}

	public virtual void ToggleOff()
	{
		gunActive = false;
	}

	public virtual void canFire(bool yes)
	{
		if (yes)
		{
			canfire = true;
		}
		else
		{
			canfire = false;
		}
	}

	public virtual Vector3 ReturnHitPoint()
	{
		return hitpoinnt;
	}

	public virtual void FireRelic()
	{
		// Clearing fading lets this 2.3 s fade start even while a shot's fade is still running.
		fading = false;
		StartCoroutine_Auto(Fade(2.3f, false));
		((therelic)Relic.GetComponent(typeof(therelic))).Fire();
	}

	public virtual void FixedUpdate()
	{
		// lastfire accumulates the seconds since the last shot and is checked against the weapon's
		// firedelay.
		lastfire += 1 * Time.deltaTime;
		if (gunActive && canfire && !GGF.gamePaused && !GGF.dying && Input.GetMouseButton(0))
		{
			if (Bullets > 0)
			{
				// A shot fires only once lastfire exceeds the delay; holding cover blocks it
				// without resetting the timer.
				if (!(lastfire <= firedelay[currentWeapon]) && !GGF.coverPressed)
				{
					StartCoroutine_Auto(Fade(0.1f, false));
					StartCoroutine_Auto(((FOVController)MainCamera.GetComponent(typeof(FOVController))).Shoot());
					// The bullet is spent before the raycast, so a miss within 200 units still
					// uses it and resets lastfire but launches nothing.
					Bullets--;
					GetComponent<AudioSource>().PlayOneShot(bulletSounds[currentWeapon]);
					// The ray starts yoffset pixels above the cursor, where OnGUI draws the
					// crosshair.
					Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, yoffset + Input.mousePosition.y, Input.mousePosition.z));
					if (Physics.Raycast(ray, out hit, 200))
					{
						if (!spawnPt)
						{
							spawnPt = GameObject.Find("gun");
						}
						Vector3 target = hit.point;
						Vector2 screenPoint = new Vector3(Input.mousePosition.x, yoffset + Input.mousePosition.y, 0);
						Vector3 worldPoint = GetComponent<Camera>().ScreenToWorldPoint(screenPoint);
						Vector3 fromTarget = (worldPoint - target).normalized;
						if (IsChainGun)
						{
							// After the decrement, Bullets indexes the next unused pool object, so
							// a clip of 10 fires indices 9 down to 0.
							allBullets[Bullets].transform.position = ChainGunMuzzleFlash.transform.position;
							((muzzleflash)ChainGunMuzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
							((chaingunanimator)ChainGun.GetComponent(typeof(chaingunanimator))).Shoot();
						}
						else
						{
							allBullets[Bullets].transform.position = worldPoint;
						}
						allBullets[Bullets].transform.rotation = Quaternion.identity;
						// Resetting the rotation and then calling LookAt points the bullet's
						// forward axis at the hit point; the launch velocity is shotSpeed along
						// that axis.
						allBullets[Bullets].transform.LookAt(hit.point);
						hitpoinnt = hit.point;
						allBullets[Bullets].GetComponent<Rigidbody>().WakeUp();
						allBullets[Bullets].GetComponent<Rigidbody>().isKinematic = false;
						allBullets[Bullets].GetComponent<Rigidbody>().velocity = allBullets[Bullets].transform.forward * shotSpeed;
						GGF.AllShots++;
					}
					lastfire = 0;
				}
			}
			else if (reloadable)
			{
				// Holding the button on an empty clip starts a Reload every physics step; Reload
				// checks again after its wait, so later ones do not refill a second time.
				StartCoroutine(Reload());
			}
		}
		// After more than 60 s idle the timer resets to 0, so the next shot waits one full
		// firedelay.
		if (!(lastfire <= 60))
		{
			lastfire = 0;
		}
	}

	public virtual void ChainGunOff()
	{
		IsChainGun = false;
		SetWeapon(1);
	}

	public virtual int GetCurrentWeapon()
	{
		return currentWeapon;
	}

	public virtual IEnumerator Reload()
	{
		bool a = true;
		CheckY();
		if (!IsChainGun)
		{
			// Reloads wait 0.5 s, except for the chain gun, which refills at once.
			yield return new WaitForSeconds(0.5f);
			if (Bullets == 0)
			{
				// Weapon 3 never reloads: it banks one clip and falls back to weapon 2.
				if (currentWeapon == 3)
				{
					MGClips++;
					SetWeapon(2);
				}
				else if (currentWeapon == 2)
				{
					// Weapon 2 spends a spare clip, and if special ammo was loaded, SetWeapon
					// first restores the normal bullet tags. With no clips left, unlimited ammo
					// grants one clip and rebuilds the pool; otherwise the player drops to weapon
					// 1.
					if (MGClips > 0)
					{
						GetComponent<AudioSource>().PlayOneShot(ReloadSfxs[currentWeapon]);
						if (SpecialAmmo)
						{
							SpecialAmmo = false;
							SetWeapon(currentWeapon);
						}
						Bullets = ClipSize;
						MGClips--;
					}
					else if (GGF.UnlimitedAmmo == a)
					{
						MGClips = 1;
						GetComponent<AudioSource>().PlayOneShot(ReloadSfxs[currentWeapon]);
						SpecialAmmo = false;
						SetWeapon(currentWeapon);
					}
					else
					{
						SetWeapon(1);
					}
				}
				else if (currentWeapon == 1 || currentWeapon == 0)
				{
					// Weapons 0 and 1 refill without spending clips.
					GetComponent<AudioSource>().PlayOneShot(ReloadSfxs[currentWeapon]);
					Bullets = ClipSize;
				}
			}
		}
		else if (Bullets == 0)
		{
			Bullets = ClipSize;
		}
	}

	public virtual void OnGUI()
	{
		if (GGF.gamePaused)
		{
			return;
		}
		if (gunActive && !GGF.gamePaused)
		{
			// The crosshair is drawn in raw screen pixels before the scaling matrix is set; GUI y
			// runs downward, hence Screen.height minus the cursor y, less yoffset.
			GUI.DrawTexture(new Rect(Input.mousePosition.x - 32, Screen.height - Input.mousePosition.y - 32 - yoffset, 64, 64), crosshair);
		}
		// All HUD drawing after this uses a virtual GGF.nw by GGF.nh canvas scaled to the screen.
		float scaleX = Screen.width / GGF.nw;
		float scaleY = Screen.height / GGF.nh;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));
		// b1 is the relic button area near the top right of that canvas.
		b1 = new Rect(GGF.nw - 253, 0, 64, 128);
		if (!gunActive)
		{
			return;
		}
		if (!IsChainGun)
		{
			if (!GGF.RelicArmed)
			{
				GUI.BeginGroup(new Rect(GGF.nw - 176, 5, 265, 64));
				GUI.DrawTexture(new Rect(-80f, 0, 256, 64), BulletClips[1], ScaleMode.ScaleToFit);
				GUI.EndGroup();
				GUI.Label(new Rect(GGF.nw - 120, 21, 100, 50), GunNames[currentWeapon], GunStyle);
				GUI.Label(new Rect(GGF.nw - 44, 18, 100, 50), Bullets.ToString(), GunStyle);
			}
			else
			{
				GUI.BeginGroup(new Rect(GGF.nw - 256, 5, 265, 64));
				GUI.DrawTexture(new Rect(0, 0, 256, 64), BulletClips[1], ScaleMode.ScaleToFit);
				GUI.EndGroup();
				GUI.Label(new Rect(GGF.nw - 44, 18, 100, 50), Bullets.ToString(), GunStyle);
				GUI.Label(new Rect(GGF.nw - 120, 21, 100, 50), GunNames[currentWeapon], GunStyle);
				// A click inside b1 fires the relic once and disarms it, unless
				// StopAndPopPath.WPtype is "n".
				if (b1.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(0) && StopAndPopPath.WPtype != "n")
				{
					FireRelic();
					GGF.RelicArmed = false;
				}
			}
			// Spare clips are shown only for weapon 2; weapon 1 always reads UNLIMITED.
			if (currentWeapon == 2)
			{
				if (!GGF.UnlimitedAmmo)
				{
					GUI.Label(new Rect(GGF.nw - 50, 36, 100, 50), "CLIP x" + MGClips, GunStyle);
				}
				else
				{
					GUI.Label(new Rect(GGF.nw - 63, 44, 100, 50), "UNLIMITED", GunStyle);
				}
			}
			if (currentWeapon == 1)
			{
				GUI.Label(new Rect(GGF.nw - 63, 44, 100, 50), "UNLIMITED", GunStyle);
			}
		}
		// The overlay is drawn at Fade's alpha, even for the chain gun. GUI alpha is then reset to
		// 1 so later GUI draws are opaque.
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), fireOverlay, ScaleMode.StretchToFill, true);
		Color color2 = GUI.color;
		color2.a = 1f;
		GUI.color = color2;
	}

	public virtual void Main()
	{
		hit.point = new Vector3(0, 0, 0);
	}
}
