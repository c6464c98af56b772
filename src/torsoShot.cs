/*
 * Any collision on this body part starts the TerroristAI torsoShot coroutine on obj.
 */
using UnityEngine;

[System.Serializable]
public class torsoShot : MonoBehaviour {

public Transform obj;

void  OnCollisionEnter (Collision theCollision) {


     
	StartCoroutine((obj.gameObject.GetComponent("TerroristAI") as TerroristAI).torsoShot());


	
	
		

	}
}
