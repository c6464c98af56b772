/*
 * Implements a spinning pickup that gives ammo through the main camera's Gun when the player, a
 * player bullet or an EXPLODER-tagged object hits it. A pickup hides its renderer and collider
 * once collected. With respawn set, it comes back after more than 15 seconds.
 */
using UnityEngine;

[System.Serializable]
public class AmmoClip : MonoBehaviour{ 
	public AudioClip pickupSfx;
	public bool isactive;
	public GameObject MainCamera;
	public GameObject ParticleExploder;
	public int Weapon;
	public int Clips;
	public int Type;
	public bool rotateX;
	public bool SwitchWeapon;
	public bool respawn;
	public float time;

	public virtual void Respawn (Transform spawnTo){
		this.gameObject.GetComponent<Renderer>().enabled = true;
		this.gameObject.GetComponent<Collider>().enabled = true;
		isactive = true;
		// The pickup is moved to spawnTo and then raised 0.2 units. Update passes the pickup's own
		// transform, so each respawn lifts it again: y 1.0 becomes 1.2.
		this.gameObject.transform.position = spawnTo.position;
		Vector3 tmpV = this.gameObject.transform.position;
		tmpV.y = this.gameObject.transform.position.y + 0.2f;
		this.gameObject.transform.position = tmpV;
	}

	public virtual void GiveAmmo (){
		((Gun)(MainCamera.GetComponent(typeof(Gun)))).AddClip(Clips, Weapon, SwitchWeapon, Type);
	}

	public virtual void Start (){
		isactive = true;
		// Kinematic, so collisions register but physics does not move the pickup.
		this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public virtual void Update (){
		if (rotateX){
			// 20 × 8 gives 160 degrees per second.
			this.transform.Rotate((20.0F * (Time.deltaTime * 8.0F)), 0, 0);
		}
		else{
			this.transform.Rotate(0, (20.0F * (Time.deltaTime * 8.0F)), 0);
		}
		if (respawn && !isactive){
			time += Time.deltaTime;
			if (time > 15){
				Respawn(this.gameObject.transform);
				time = 0;
			}
		}
	}

	public virtual void OnCollisionEnter (Collision theCollision){
		if ((((theCollision.gameObject.tag == "PBullet") || (theCollision.gameObject.tag == "Player")) || (theCollision.gameObject.tag == "EXPLODER"))){
			// isactive makes each pickup pay out only once until it respawns, even if several hits
			// arrive.
			if (isactive){
				isactive = false;
				this.gameObject.GetComponent<Renderer>().enabled = false;
				this.gameObject.GetComponent<Collider>().enabled = false;
				this.GetComponent<AudioSource>().PlayOneShot(pickupSfx);
				this.ParticleExploder.GetComponent<ParticleEmitter>().Emit();
				this.GiveAmmo();
			}
		}
	}

	public AmmoClip (){
		// Defaults passed on to AddClip; Inspector values replace them.
		Weapon = 2;
		Clips = 1;
		Type = 1;
		SwitchWeapon = true;
	}

	public virtual void Main (){
	}
}
