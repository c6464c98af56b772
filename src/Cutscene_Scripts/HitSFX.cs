/*
 * Plays the clips in Sounds one at a time, in order, each time an object tagged PBullet hits this
 * object. After the last clip it starts again at the first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HitSFX : MonoBehaviour{
	public AudioClip[] Sounds;
	public int soundCount;
	public int currentSound;

	public HitSFX (){
	}

	public virtual void Start (){
		// The count is read only once, so clips added to the array after Start are never played.
		soundCount = Sounds.Length;
	}

	public virtual void OnCollisionEnter (Collision theCollision){
		if (theCollision.gameObject.tag == "PBullet"){
			if (soundCount == 0){
				return;
			}
			if (currentSound >= soundCount){
				currentSound = 0;
			}
			if (currentSound < soundCount){
				this.GetComponent<AudioSource>().PlayOneShot(Sounds[currentSound]);
				currentSound++;
			}
		}
	}

	public virtual void Main (){
	}
}
