/*
 * Fire, unless isDisabled, plays relicSfx and runs FireR, which holds GGF.RELICFIRING true while
 * the fire clip plays, then returns to idle and clears the flag; swarmspawner reads that flag to
 * explode its live enemies.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class therelic : MonoBehaviour {

	public AudioClip relicSfx;
	public GameObject RigidBodies;
	public bool isDisabled=false;
	public bool stepB = false;
	public bool stepAa = true;
	public bool ago=false;

	public float timer;


	
	
	
	void Start () {
	
	}
	
	public void Fire () {
		if (!isDisabled)
		{
		StartCoroutine(FireR());
		// ago marks a firing in progress and is cleared by FireR once the clip ends.
		ago =true;
		GetComponent<AudioSource>().PlayOneShot(relicSfx);
		}
	}


	public IEnumerator Wait () {

		yield return new WaitForSeconds(1);
		GGF.RELICFIRING = false;
	}
	
	public IEnumerator FireR() {
		
		GGF.RELICFIRING = true;
		

		GetComponent<Animation>().Play("fire");		
		while (GetComponent<Animation>().IsPlaying("fire")) yield return null;



				GGF.RELICFIRING = false;
				GetComponent<Animation>().Play("idle");
				GGF.RELICFIRING = false;

		ago = false;



		}
	
	void Update () {

		
				
	
		}
	}
