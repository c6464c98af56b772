/*
 * Cycles through three states each time a PBullet-tagged object collides with it, playing
 * SwitchSfx at each step. In state n, only Light n is rendered, and Group n is hidden with its
 * colliders off while the other two groups are shown. Start sets only the lights, so the groups
 * keep their scene setup until the first hit.
 */
using UnityEngine;

public class MultiSwitch : MonoBehaviour {

	/// <summary>
	/// Holds the current state, which goes 1 to 2 to 3 and back to 1; any other value makes Switch
	/// do nothing.
	/// </summary>
	public int SwitchIsOn = 1;
	public GameObject Light1;
	public GameObject Light2;
	public GameObject Light3;
	public AudioClip SwitchSfx;
	public GameObject[] Group1; 
	public GameObject[] Group2; 
	public GameObject[] Group3; 
	
	/// <summary>
	/// A loop counter shared by every group loop in Switch.
	/// </summary>
	public int i;
	
	// Use this for initialization
	public virtual void Start () {
			
		Light1.GetComponent<Renderer>().enabled = true;
		Light2.GetComponent<Renderer>().enabled = false;
		Light3.GetComponent<Renderer>().enabled = false;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	public virtual void Switch () {
		// For example, from state 1 a hit shows Light2, hides Group1, shows Groups 2 and 3, and
		// then stores 2.
		if(SwitchIsOn == 1){
		
			GetComponent<AudioSource>().PlayOneShot(SwitchSfx);
			
			Light1.GetComponent<Renderer>().enabled = false; 
			Light2.GetComponent<Renderer>().enabled = true; 
			Light3.GetComponent<Renderer>().enabled = false;
			
			for(i=0; i<Group1.Length;i++)
			 { Group1[i].GetComponent<Renderer>().enabled = false; 
			   Group1[i].GetComponent<Collider>().enabled = false; }
			
			for(i=0; i<Group2.Length;i++)
			 { Group2[i].GetComponent<Renderer>().enabled = true; 
			   Group2[i].GetComponent<Collider>().enabled = true; }
			
			for(i=0; i<Group3.Length;i++)
			 { Group3[i].GetComponent<Renderer>().enabled = true; 
			   Group3[i].GetComponent<Collider>().enabled = true; }
			
			SwitchIsOn = 2;
			
		}else if(SwitchIsOn == 2){
			
			for(i=0; i<Group1.Length;i++)
			 { Group1[i].GetComponent<Renderer>().enabled = true; 
			   Group1[i].GetComponent<Collider>().enabled = true; }
			
			for(i=0; i<Group2.Length;i++)
			 { Group2[i].GetComponent<Renderer>().enabled = false; 
			   Group2[i].GetComponent<Collider>().enabled = false; }
			
			for(i=0; i<Group3.Length;i++)
			 { Group3[i].GetComponent<Renderer>().enabled = true; 
			   Group3[i].GetComponent<Collider>().enabled = true; }
			
			Light1.GetComponent<Renderer>().enabled = false; 
			Light2.GetComponent<Renderer>().enabled = false; 
			Light3.GetComponent<Renderer>().enabled = true;
			GetComponent<AudioSource>().PlayOneShot(SwitchSfx);
			SwitchIsOn = 3;
			
		}else if(SwitchIsOn == 3){
			
				for(i=0; i<Group1.Length;i++)
			 { Group1[i].GetComponent<Renderer>().enabled = true; 
			   Group1[i].GetComponent<Collider>().enabled = true; }
			
			for(i=0; i<Group2.Length;i++)
			 { Group2[i].GetComponent<Renderer>().enabled = true; 
			   Group2[i].GetComponent<Collider>().enabled = true; }
			
			for(i=0; i<Group3.Length;i++)
			 { Group3[i].GetComponent<Renderer>().enabled = false; 
			   Group3[i].GetComponent<Collider>().enabled = false; }
			
			Light1.GetComponent<Renderer>().enabled = true; 
			Light2.GetComponent<Renderer>().enabled = false;
			Light3.GetComponent<Renderer>().enabled = false;    
			GetComponent<AudioSource>().PlayOneShot(SwitchSfx);
			SwitchIsOn = 1;
		}
	}
	
	/// <summary>
	/// Only collisions advance the switch, not trigger entries.
	/// </summary>
	public virtual void OnCollisionEnter(Collision theCollision) {
    	if(theCollision.gameObject.tag == "PBullet")
    	{
    		Switch();
    	}
    }
    
    
	
}
