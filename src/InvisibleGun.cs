/*
 * Fires pooled bullets from a fixed spawn point toward whatever the offset cursor ray hits. Start
 * fills the pool from one bullet group, and Update aims and fires while the left button is held.
 * Reload refills an empty clip without limit, and OnGUI draws the crosshair and a fire overlay
 * whose alpha Fade animates. Fade also narrows the main camera's FOV during each shot and then
 * restores originalFov.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvisibleGun : MonoBehaviour
{
	public GameObject[] allBullets;

	public Transform bulletGroup;

	public int gunMode = 1;

	public int Bullets = 10;

	public int ClipSize = 10;

	public bool gunActive;

	public int shotSpeed = 50;

	public bool reloadable = true;

	public float firedelay = 0.5f;

	public float lastfire;

	public int TexSize = 25;

	public Texture crosshair;

	public Texture fireOverlay;

	public GameObject spawnPt;

	public int xoffset;

	public int xmoffset;

	public int yoffset;

	private float alpha;

	private bool fading;

	private float originalFov;

	public bool canfire = true;

	public InvisibleGun()
	{
		gunMode = 1;
		Bullets = 10;
		ClipSize = 10;
		shotSpeed = 50;
		reloadable = true;
		firedelay = 0.5f;
		TexSize = 25;
		canfire = true;
	}

	public virtual void Start()
	{
		// Clip size equals the group's child count, e.g. 12 children give 12 shots before a
		// reload.
		allBullets = new GameObject[bulletGroup.GetChildCount()];
		int a = 0;
		foreach (Transform item in bulletGroup)
		{
			if (a < bulletGroup.GetChildCount())
			{
				allBullets[a] = item.gameObject;
				a++;
			}
		}
		ClipSize = a;
		Bullets = a;
	}

	public virtual IEnumerator Fade(float fadeTime, bool fin)
	{
		if (fading) yield break;
		fading = true;
		float t = 0;
		while (t < 1)
		{
			t += Time.deltaTime / fadeTime;
			// The reduction grows with t. With fadeTime 0.1 at 60 fps, t steps by about 0.167, and
			// the six steps take roughly 0.7 degrees off before the FOV is restored.
			Camera.main.fieldOfView = Camera.main.fieldOfView - t / 5f;
			alpha = Mathf.Clamp01((!fin) ? (1 - t) : t);
			yield return null;
		}
		fading = false;
		Camera.main.fieldOfView = originalFov;
	}

	public virtual void ToggleOn()
	{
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

	public virtual void Update()
	{
		lastfire += 1 * Time.deltaTime;
		if (gunActive && canfire && !GGF.gamePaused && !GGF.dying)
		{
			if (GGF.MouseMode == 1)
			{
				// MouseMode 1 shifts aim 128 px toward the screen centre: right for a cursor in
				// the left half, left for one in the right half. Modes 2 to 4 use fixed shifts,
				// and any other mode keeps the last offsets.
				if (!(Input.mousePosition.x >= (float)(Screen.width / 2)))
				{
					xoffset = 128;
					xmoffset = 128;
					yoffset = 0;
				}
				else
				{
					xoffset = -128;
					xmoffset = -128;
					yoffset = 0;
				}
			}
			else if (GGF.MouseMode == 2)
			{
				xoffset = 128;
				xmoffset = 128;
				yoffset = 0;
			}
			else if (GGF.MouseMode == 3)
			{
				xoffset = -128;
				xmoffset = -128;
				yoffset = 0;
			}
			else if (GGF.MouseMode == 4)
			{
				xoffset = 0;
				xmoffset = 0;
				yoffset = 128;
			}
			if (Input.GetMouseButton(0))
			{
				if (Bullets > 0)
				{
					if (!(lastfire <= firedelay) && !GGF.coverPressed)
					{
						StartCoroutine_Auto(Fade(0.1f, false));
						Bullets--;
						// The ray uses both offsets and reaches 500 units; the bullet is spent
						// even on a miss.
						Ray ray = Camera.main.ScreenPointToRay(new Vector3(xoffset + Input.mousePosition.x, yoffset + Input.mousePosition.y, Input.mousePosition.z));
						RaycastHit hit = default(RaycastHit);
						if (Physics.Raycast(ray, out hit, 500))
						{
							// Bullets start at spawnPt, not at the cursor, and fly toward the hit
							// point at shotSpeed.
							allBullets[Bullets].transform.position = spawnPt.transform.position;
							allBullets[Bullets].transform.rotation = Quaternion.identity;
							allBullets[Bullets].transform.LookAt(hit.point);
							allBullets[Bullets].GetComponent<Rigidbody>().WakeUp();
							allBullets[Bullets].GetComponent<Rigidbody>().isKinematic = false;
							allBullets[Bullets].GetComponent<Rigidbody>().velocity = allBullets[Bullets].transform.forward * shotSpeed;
						}
						lastfire = 0;
					}
				}
				else if (reloadable)
				{
					StartCoroutine(Reload());
				}
			}
		}
		// After more than 60 s idle the timer resets to 0.
		if (!(lastfire <= 60))
		{
			lastfire = 0;
		}
	}

	public virtual IEnumerator Reload()
	{
		// The clip refills only if still empty after the 0.5 s wait, so repeated calls while the
		// button is held refill it once.
		yield return new WaitForSeconds(0.5f);
		if (Bullets == 0)
		{
			Bullets = ClipSize;
		}
	}

	public virtual void OnGUI()
	{
		if (!GGF.gamePaused)
		{
			float scaleX = Screen.width / GGF.nw;
			float scaleY = Screen.height / GGF.nh;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));
			if (gunActive)
			{
				// Unlike in Gun, the crosshair here is drawn under the scaling matrix and shifted
				// by xmoffset and yoffset to match the ray.
				GUI.DrawTexture(new Rect((float)xmoffset + Input.mousePosition.x - 32, Screen.height - Input.mousePosition.y - 32 - yoffset, 64, 64), crosshair);
				Color color = GUI.color;
				color.a = alpha;
				GUI.color = color;
				GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), fireOverlay, ScaleMode.StretchToFill, true);
				Color color2 = GUI.color;
				color2.a = 1f;
				GUI.color = color2;
			}
		}
	}

	public virtual void Main()
	{
		// Captures the camera FOV that Fade restores.
		originalFov = Camera.main.fieldOfView;
	}
}
