using UnityEngine;
using System.Collections;

/// <summary>
/// A dragonfly enemy type.
/// </summary>
[System.Serializable]
public class dragonfly : MonoBehaviour
{	
	public bool triggered = false;					//is trigger hit?
	
	public AudioClip hitSfx;						//sound of death
	
	public string StartAnimation;					//the looping spining animation
	public GameObject BaseMesh;						//the base body mesh parent for dead fall
	public float StartingOffset = .4f;				//a starting offset for the animation loop is set here	
		
	/// <summary>
	/// Hitbox instances skip the fly loop and only react to bullets.
	/// </summary>
	public bool ishitbox = false;					//we dont want all dragonflies to have hitbox collision this is just for enemy hit boxes. and
	
	//delayed start
	public virtual void  Start (){
		if(!ishitbox)
			StartCoroutine(waitfor());
	}
	
	//also delayed start and seperates the animations so they dont all spin at same time on start
	public virtual IEnumerator  waitfor (){
		// Each dragonfly waits its own offset so the loops don't start in step.
		yield return new WaitForSeconds(StartingOffset);
		GetComponent<Animation>().Play("flyloop");
		
	}
	
	public virtual void  Update (){
		
	}
	
	//thedeath to playback on collision plus removal from game. mesh off.
	public virtual IEnumerator  die (){
		GetComponent<Animation>().Play("death");
		yield return new WaitForSeconds(GetComponent<Animation>()["death"].length);
		// Hides the mesh rather than destroying it.
		BaseMesh.GetComponent<Renderer>().enabled = false;
	}
	
	//we need this trigger to start another function, but it needs to come from another script so this is the way to do so
	public virtual void  OnCollisionEnter ( Collision theCollider  ){
		// triggered makes a hitbox react only once.
		if(ishitbox && theCollider.gameObject.tag == "PBullet" && !triggered)
		{
			triggered = true;
			GetComponent<AudioSource>().PlayOneShot (hitSfx);
			// BaseMesh must carry a dragonfly with an Animation that has "death". The coroutine
			// runs on this hitbox, so it stops if this object is disabled.
			StartCoroutine(BaseMesh.GetComponent<dragonfly>().die());            
		}
	}
}
