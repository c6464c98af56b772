/*
 * Sets GGF.Damage to hurtAmount whenever a collider tagged Player hits this object.
 */
using UnityEngine;

[System.Serializable]
public class instantdeath : MonoBehaviour {
	public int hurtAmount = 5;
	virtual public void OnCollisionEnter(Collision theCollision){
		if(theCollision.collider.tag == "Player"){GGF.Damage = hurtAmount;
		}
	}
	
	virtual public void Main(){
	}
}
