/*
 * Keeps a destructible prop intact until something tagged PBullet or EXPLODER enters its trigger,
 * then runs a one-shot explosion. The explosion hides the main mesh, plays a sound, shakes the
 * main camera unless dontshake is set, shows the hidden debris renderers, emits particles and
 * briefly enables a physical collider part. The triggered flag stops later hits from restarting
 * Explode.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class explosiveObject : MonoBehaviour
{
	public GameObject ParticleExploder;
	public GameObject RocketExploder;
	public GameObject[] ObjectsToHide;
	public GameObject ColliderPart;
	public GameObject MainMesh;
	public GameObject MainCam;
	public AudioClip ExplodeSfx;
	public bool dontshake;
	public bool triggered;
	
	public virtual void Start()
	{
		// Until Explode runs, the collider part stays kinematic with its collider off.
		ColliderPart.gameObject.GetComponent<Rigidbody>().isKinematic = true;
		ColliderPart.gameObject.GetComponent<Collider>().enabled = false;
		MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		for(int x = 0; x < ObjectsToHide.Length; x++)
		{
			foreach(Renderer a in ObjectsToHide[x].GetComponents(typeof(Renderer)))
				a.enabled = false;
		}
	}
	
	public virtual IEnumerator Explode()
	{
		MainMesh.GetComponent<Renderer>().enabled = false;
		GetComponent<AudioSource>().PlayOneShot(ExplodeSfx);
		if(!dontshake)
			((shakeCam)MainCam.GetComponent(typeof(shakeCam))).Shake(4.2f, 1.3f);
		ColliderPart.GetComponent<Collider>().enabled = true;
		ColliderPart.GetComponent<Rigidbody>().isKinematic = false;
		ColliderPart.GetComponent<Rigidbody>().AddForce(Vector3.zero);
		ParticleExploder.GetComponent<ParticleEmitter>().Emit();
		for(int x = 0; x < ObjectsToHide.Length; x++)
			ObjectsToHide[x].GetComponent<Renderer>().enabled = true;
		// The collider part is live for only 0.4 seconds, then is disabled and made kinematic
		// again, matching the state Start left it in.
		yield return new WaitForSeconds(0.4f);
		ColliderPart.GetComponent<Collider>().enabled = false;
		ColliderPart.GetComponent<Rigidbody>().isKinematic = true;
	}
	
	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if(theCollider.gameObject.tag == "PBullet" || theCollider.gameObject.tag == "EXPLODER")
			if(!triggered)
			{
				triggered = true;		
				StartCoroutine("Explode");
			}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
