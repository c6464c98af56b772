/*
 * Shows a rock-hit effect at a given point. Explode moves this object there, turns on the particle
 * emission and emits one billboard burst, then a coroutine turns emission off after half a second.
 * The shared object tagged "splosion" is moved to the same point and splattered.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rockimpact : MonoBehaviour {
	public GameObject explosionBillboard;
	public ParticleSystem particle;
	public GameObject Player;
	public GameObject explosionGib;
	public Vector3 startpos;

	public void Awake() {
		Player = GameObject.FindGameObjectWithTag("MainCamera");
		explosionGib = GameObject.FindGameObjectWithTag("splosion");
	}
	void Start () {
	    startpos = transform.position;
        // Emission starts off so particles appear only after Explode.
        particle.GetComponent<ParticleSystem>().enableEmission = false;
	}

	public IEnumerator Explode2() {
		yield return new WaitForSeconds(.5f);
		particle.GetComponent<ParticleSystem>().enableEmission = false;
	}
	
	public void Explode(Transform bulletPoint) {
		transform.position = bulletPoint.position;
		particle.GetComponent<ParticleSystem>().enableEmission = true;
		explosionBillboard.GetComponent<ParticleEmitter>().Emit();	
		StartCoroutine(Explode2());

		explosionGib.transform.position = bulletPoint.position;
		explosionGib.gameObject.GetComponent<Gibs>().splat();
	}
}
