/*
 * Runs one destructible boss part or blood cell: player bullets take 50 HP per hit with a short
 * immunity window, and at zero HP the part hides its meshes, plays an explosion and releases its
 * hidden junk pieces as physics objects. Non-blood-cell parts reset the shared GGF boss counter on
 * Start and decrement it when they explode, and whichever explosion finds the counter at zero
 * fades the camera and loads loadLevel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Trackers : MonoBehaviour
{
	public GameObject tracker;
	public AudioClip[] hitSfx;
	public string[] animations;
	public int startHP = 100;
	public GameObject sparks;
	private int HP;
	public GameObject[] junkCount;
	public AudioClip explodeSFX;
	public bool isBloodCell;
	public GameObject mainCam;
	public GameObject player;
	public bool hurt;
	public string loadLevel = "Stage-07a-cutscene-002";

	public virtual void Start()
	{
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		player = GameObject.FindGameObjectWithTag("Player");
		if (!isBloodCell)
		{
			// Every non-blood-cell instance writes 8 here, so the counter holds 8 after all of
			// them start.
			GGF.BossHealth = 8;
			GGF.BossBattle = true;
		}
		HP = startHP;
		if (isBloodCell)
		{
			sparks.GetComponent<Renderer>().enabled = false;
		}
		for (var x = 0; x < junkCount.Length; x++)
		{
			// Junk pieces stay invisible and non-colliding until explode turns them into loose
			// rigidbodies.
			junkCount[x].GetComponent<Renderer>().enabled = false;
			junkCount[x].GetComponent<Collider>().enabled = false;
		}
	}

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (theCollision.gameObject.tag == "PBullet" && !hurt)
		{
			StartCoroutine(hit());
		}
	}

	public virtual IEnumerator hit()
	{
		int rnd = Random.Range(0, hitSfx.Length);
		GetComponent<AudioSource>().PlayOneShot(hitSfx[rnd]);
		// hurt gives 0.2 s of immunity; with the default 100 HP the second accepted hit explodes
		// the part.
		if (!hurt)
		{
			hurt = true;
			HP -= 50;
			if (HP <= 0)
			{
				explode();
				// Leaves hurt true, so a destroyed part ignores every later bullet.
				yield break;
			}
			if (isBloodCell)
			{
				sparks.GetComponent<Renderer>().enabled = true;
			}
			yield return new WaitForSeconds(0.2f);
		}
		hurt = false;
	}

	public virtual void explode()
	{
		for (var e = 0; e < tracker.transform.childCount; e++)
		{
			tracker.transform.GetChild(e).gameObject.GetComponent<Renderer>().enabled = false;
		}
		if (!isBloodCell)
		{
			sparks.GetComponent<Renderer>().enabled = false;
		}
		tracker.GetComponent<Renderer>().enabled = false;
		GetComponent<AudioSource>().PlayOneShot(explodeSFX);
		if (!isBloodCell)
		{
			if (GGF.BossHealth > 0)
			{
				// Clamped at zero so extra explosions cannot drive the counter negative.
				GGF.BossHealth--;
			}
			StartCoroutine(((WhiteGlow)mainCam.GetComponent(typeof(WhiteGlow))).Fade(1f, false, false));
		}
		if (isBloodCell)
		{
			StartCoroutine(((playerHitBox)player.GetComponent(typeof(playerHitBox))).playerHurt(1f, false, 1));
		}
		for (var x = 0; x < junkCount.Length; x++)
		{
			junkCount[x].GetComponent<Collider>().enabled = true;
			junkCount[x].GetComponent<Renderer>().enabled = true;
			junkCount[x].GetComponent<Rigidbody>().isKinematic = false;
			junkCount[x].GetComponent<Rigidbody>().AddForce(0, 0, 0.2f);
		}
		// Checked by blood cells too, so any explosion after the boss counter reaches zero starts
		// the level load.
		if (GGF.BossHealth == 0)
		{
			StartCoroutine(loadalevel());
		}
	}

	public virtual IEnumerator loadalevel()
	{
		((CameraFader)mainCam.GetComponent(typeof(CameraFader))).FadeOut();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(loadLevel);
	}

	public virtual void Main()
	{
	}
}
