/*
 * A target that breaks on its first hit by a PBullet-tagged collider: it hides the renderer and
 * disables the collider of every SourceMeshes object, plays explodedSfx and fires explosionFlash
 * once. triggered blocks later hits until Reset turns every mesh and collider back on.
 */
using UnityEngine;

[System.Serializable]
public class tetherlaser : MonoBehaviour {
	
	
	public GameObject[] SourceMeshes;
	public AudioClip explodedSfx;
	public bool triggered = false;

	
	public GameObject explosionFlash;
	
	public void Reset() {
		
		
		for (int i = 0; i < SourceMeshes.Length; i++)
                {
			
			SourceMeshes[i].gameObject.GetComponent<Renderer>().enabled = true;
			SourceMeshes[i].GetComponent<Collider>().enabled = true;
			
				}
			triggered =false;

		
		}
	
	void  OnTriggerEnter (Collider theCollision) {


		

		if ((theCollision.gameObject.tag == "PBullet") && (!triggered)){

			triggered = true;
		for (int i = 0; i < SourceMeshes.Length; i++)
                {
			
			SourceMeshes[i].gameObject.GetComponent<Renderer>().enabled = false;
			SourceMeshes[i].GetComponent<Collider>().enabled = false;
			
				}
				GetComponent<AudioSource>().PlayOneShot(explodedSfx); 
				(explosionFlash.GetComponent("muzzleflash") as muzzleflash).fireOnce();
			
			
			}

		
		}
	
	}
