/*
 * Positions a particle effect at a bullet hit: Start plays the particle system with emission on,
 * and Explode moves this object to the given point.
 */
using UnityEngine;

[System.Serializable]

public class bulletimpact : MonoBehaviour {

public GameObject Player;

public ParticleSystem particle;

public virtual void  Awake (){
Player = GameObject.FindGameObjectWithTag("MainCamera");
				
}

public virtual void  Start (){
particle.GetComponent<ParticleSystem>().Play();
				particle.GetComponent<ParticleSystem>().enableEmission = true;

			
}

//Explosion at Position/
public virtual void  Explode ( Transform bulletPoint   ){

		transform.position = bulletPoint.position;
}

}
