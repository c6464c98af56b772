/*
 * Heals the player once when hit by a collider tagged PBullet or EXPLODER, hiding this renderer
 * and passing HPAmount to the Player's playerHitBox. With triggerNext set, the hit also stores
 * NextCheckPoint in GGF.CheckPoint and advances the dolly's path.
 */
using UnityEngine;

[System.Serializable]
public class Meds : MonoBehaviour 
{
	public int HPAmount = 1;
	public GameObject PlayerObject;
	public bool usedUp;
	public AudioClip HealAudio;
	public GameObject Dolly;
	public int NextCheckPoint = 0;
	public bool triggerNext = false;

	public void Start () 
	{
		PlayerObject = GameObject.FindGameObjectWithTag("Player");
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
	}
	
	public void Update () 
	{
		
	}
	
	public void heal () 
	{
		gameObject.GetComponent<Renderer>().enabled = false;
		PlayerObject.GetComponent<playerHitBox>().healMe(HPAmount);
	}
	
	public void OnTriggerEnter (Collider theCollision) 
	{
		if(theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "EXPLODER")
		{
			if(!usedUp) 
			{
				// Set first so later hits on the still-active collider do nothing.
				usedUp = true;
				
				if (triggerNext)
				{
					GGF.CheckPoint = NextCheckPoint;
					Dolly.GetComponent<StopAndPopPath>().triggerNext();
					
				}
				
				GetComponent<AudioSource>().PlayOneShot(HealAudio);
				heal();
			}
		}
	}
}
