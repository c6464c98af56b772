/*
 * Plays one of its named animation clips by index when asked, and can switch its own object off
 * when the scene starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class JumpCutSceneAnimations : MonoBehaviour{ 
	public string[] animationNames;
	public bool startOff;
	
	public JumpCutSceneAnimations (){
	}

	public virtual void Start (){
		if (startOff){
			this.gameObject.active = false;
		}
	}

	public virtual void Play (object nameID){
		// nameID must hold a boxed int, which is used as an index into animationNames.
		GetComponent<Animation>().Play(animationNames[((int)(nameID))]);
	}

	public virtual void Main (){
	}
}
