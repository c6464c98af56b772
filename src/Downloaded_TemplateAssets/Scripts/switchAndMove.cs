using UnityEngine;
using System.Collections;

/// <summary>
/// switch is a mechanism to use in level to show the player they can open doors
/// it turns off and on some lights and play a sfx and animation to do so
/// </summary>

[System.Serializable]
public class switchAndMove : MonoBehaviour 
{
	public GameObject RedLight;
	public GameObject GreenLight;
	public int NextCheckPoint = 1;
	
	public GameObject Dolly;
	
	public AudioClip SwitchOnSfx;
	
	public bool triggered;

	
	public GameObject TV;							//tv thats comes on
	
	/// <summary>
	/// TV and green light stay hidden until the switch is hit.
	/// </summary>
	public virtual void  Start (){
		Dolly = GameObject.FindGameObjectWithTag("Dolly");	
		
		TV.gameObject.GetComponent<Renderer>().enabled = false;
		GreenLight.GetComponent<Renderer>().enabled = false;
	}
	
	/// <summary>
	/// Timing: red off at 0.6 s, TV and green on at 1.1 s, dolly moves and the checkpoint is set at
	/// 1.5 s.
	/// </summary>
	public virtual IEnumerator  Switch (){
		GetComponent<AudioSource>().PlayOneShot (SwitchOnSfx);
		gameObject.GetComponent<Animation>().Play("turnon");
		yield return new WaitForSeconds(.6f);
		RedLight.GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(.5f);
		TV.gameObject.GetComponent<Renderer>().enabled = true;
		GreenLight.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(.4f);
		((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
		GGF.CheckPoint = NextCheckPoint;
	}
	
	
	//not in use just place holder for future
	public virtual void  Update (){
        
    }
	
	public virtual void  OnTriggerEnter ( Collider theCollision  ){
		
        // Only bullets or explosions work the switch; the player touching it does not.
        if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "EXPLODER") 
		{
			// Only the first hit starts the sequence.
			if(!triggered)
			{
				triggered = true;
				StartCoroutine(Switch());
			}
		 }
    }
}
