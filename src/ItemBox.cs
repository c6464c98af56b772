/*
 * Breaks a box into its child pieces and sometimes drops a pickup. Start gathers the children of
 * gibContainer into gibPieces, and splat needs those arrays, so Start must have run first. splat
 * plays the sound and particles and starts WaitToGive, which after 0.6 seconds may respawn an
 * AmmoClip at the box. It then scatters every piece not named "smoke" with an explosion force.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemBox : MonoBehaviour {
	
	public bool isGlass;
	public bool active;
	
	public AudioClip SplatSfx;
	public float explosionRadius = 50;
	public float explosionPower = 50;
	public GameObject[] gibPieces;
	public Transform gibContainer;
	public GameObject[] gibPositions;
	public int minChance = 1;
	public int maxChance = 2;
	public GameObject ParticleE;
	public GameObject[] ItemsToGive;
	
	public virtual void Start() {
		// Both arrays are sized to the child count, and gibPositions ends up holding the same
		// objects as gibPieces.
		gibPieces = new GameObject[gibContainer.GetChildCount()];
		gibPositions = new GameObject[gibContainer.GetChildCount()];
		var count = 0;
		foreach(Transform tx  in gibContainer) {
			
			if(count < gibContainer.GetChildCount()) {
				gibPieces[count] = tx.gameObject;
				gibPositions[count] = gibPieces[count].gameObject;
				
				count++;
			}
			
		}
	}
	
	public virtual IEnumerator WaitToGive() {
		yield return new WaitForSeconds(0.6f);
		var Give = 0;
		// Integer Random.Range excludes its upper bound, so with maxChance 2 Give is 0 or 1, and
		// it matches minChance 1 about half the time.
		Give = Random.Range(0, maxChance);
		if(Give == minChance) {
			var GiveItem = 0;
			GiveItem = Random.Range(0, ItemsToGive.Length);
			((AmmoClip)ItemsToGive[GiveItem].GetComponent(typeof(AmmoClip))).Respawn(gameObject.transform);
			
		}
	}
	
	public virtual void splat() {
		Debug.Log("Box Went Splat");
		GetComponent<AudioSource>().PlayOneShot(SplatSfx);
		ParticleE.GetComponent<ParticleEmitter>().Emit();
		StartCoroutine(WaitToGive());
		for(var gib = 0; gib < gibPieces.Length; gib++) {
			
			if(gibPieces[gib].gameObject.name != "smoke") {
				gibPieces[gib].gameObject.GetComponent<Rigidbody>().isKinematic = false;
				gibPieces[gib].gameObject.GetComponent<Rigidbody>().useGravity = false;
				// Each piece is moved 0.1 to 0.3 units along x and y and 0.1 to 0.4 along z from
				// the box, and the next lines clear its motion before launching it.
				gibPieces[gib].gameObject.transform.position = new Vector3(this.gameObject.transform.position.x + Random.Range(0.1f, 0.3f), this.gameObject.transform.position.y + Random.Range(0.1f, 0.3f), this.gameObject.transform.position.z + Random.Range(0.1f, 0.4f));
				gibPieces[gib].gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				gibPieces[gib].gameObject.transform.rotation = Quaternion.identity;
				gibPieces[gib].gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				gibPieces[gib].gameObject.GetComponent<Rigidbody>().useGravity = true;
				gibPieces[gib].gameObject.GetComponent<Rigidbody>().isKinematic = true;
				gibPieces[gib].gameObject.GetComponent<Rigidbody>().isKinematic = false;
				// Unity treats the origin as lying upwardsModifier below its real height when it
				// finds the push direction. Here that is 1.5 minus 25.1, or 23.6 units under the
				// piece, so the push is mostly upward.
				gibPieces[gib].GetComponent<Rigidbody>().AddExplosionForce(explosionPower, new Vector3(gibPieces[gib].gameObject.transform.position.x, gibPieces[gib].gameObject.transform.position.y + 1.5f, gibPieces[gib].gameObject.transform.position.z), explosionRadius, 25.1f);
			}
		}
	}
}
