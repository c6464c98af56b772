/*
 * Handles the player's projectile. FixedUpdate stops fast bullets from passing through colliders
 * by raycasting along each physics step. On its first collision, OnCollisionEnter stops the body
 * and sets off the explosion for rockets. It shows an impact and spatter on objects named head or
 * pelvis or tagged cadaver, or smoke and debris on anything else. It then parks the bullet below
 * the gun, and returnToStartPosition clears hit so the next collision counts.
 */
using UnityEngine;

[System.Serializable]
public class bulletScript : MonoBehaviour
{
	GameObject sPos;
	GameObject spawnPt;
	public GameObject[] spatter;
	public GameObject[] spatter2;
	private GameObject iManager;
	public bool isRocket;
	public GameObject explosionEffect;
	public GameObject smokeEffect;
	public Transform hitPos;
	public bool dontreturn;
	public LayerMask layerMask;
	/// <summary>
	/// This is the share of the smallest extent left between the bullet and the surface it is
	/// pulled back to.
	/// </summary>
	public float skinWidths = 0.04f;
	private float minimumExtent;
	private float partialExtent;
	private float sqrMinimumExtent;
	private Vector3 previousPosition;
	private Rigidbody myRigidbody;
	private bool  hit = false;
	public bool rocketHit;
	
	public virtual void Start()
	{
		if (isRocket)
		{
		
			explosionEffect = GameObject.Find("explosionImpact");
			
		}
		iManager = GameObject.Find("ImpactManager");

	}
	/// <summary>
	/// Caches sizes before Start runs. Extents of 0.1, 0.2 and 0.3 give a minimumExtent of 0.1, a
	/// partialExtent of 0.1 × 0.46 = 0.046 and a sqrMinimumExtent of 0.01.
	/// </summary>
	public virtual void Awake() 
	{
		myRigidbody = GetComponent<Rigidbody>();
		previousPosition = myRigidbody.position;	
		minimumExtent = Mathf.Min(Mathf.Min(GetComponent<Collider>().bounds.extents.x,GetComponent<Collider>().bounds.extents.y),GetComponent<Collider>().bounds.extents.z);
		partialExtent = minimumExtent * (0.5f - skinWidths);
		sqrMinimumExtent = minimumExtent * minimumExtent;
	}
	
	public virtual void FixedUpdate()
	{
		var movementThisStep = myRigidbody.position - previousPosition;
		var movementSqrMagnitude = movementThisStep.sqrMagnitude;
		// A step no longer than the smallest extent cannot skip past a collider, so the ray is
		// cast only for longer steps.
		if (movementSqrMagnitude > sqrMinimumExtent)
		{
			var movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);

			RaycastHit hitInfo = default(RaycastHit);
			if (Physics.Raycast(previousPosition, movementThisStep, out hitInfo, movementMagnitude, layerMask.value))
			myRigidbody.position = hitInfo.point - (movementThisStep / movementMagnitude) * partialExtent;
		transform.position = myRigidbody.position;
		hitPos = gameObject.transform;
		hitPos.position =myRigidbody.position;
		}
		// Stored every step so the next ray starts where this one ended.
		previousPosition = myRigidbody.position;
	}
	

	/// <summary>
	/// Clears hit and rocketHit so the next shot can register a collision. spawnPt is looked up by
	/// name on first use, and unless dontreturn is set, the bullet is parked 5 units below it.
	/// </summary>
	public virtual void returnToStartPosition(){
		hit = false;

	
	
		if (!spawnPt)
		{
			spawnPt = GameObject.Find("gun"); 
		}
		if (!dontreturn)
		{
		transform.position = new Vector3(spawnPt.transform.position.x,spawnPt.transform.position.y - 5,spawnPt.transform.position.z);
		}
		rocketHit = false;
	}
	
	public virtual void OnCollisionEnter(Collision theCollision)
	{
		if (!hit)
		{
			hit = true;
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero; 
			gameObject.transform.rotation = Quaternion.identity;
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody>().Sleep();
			// The body is left stopped and kinematic, so it stays put until something else moves
			// or releases it.
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			// rocketHit stops a second explosion before returnToStartPosition clears it.
			if (isRocket && !rocketHit)
			{
				rocketHit = true;	
				((rockimpact)explosionEffect.GetComponent(typeof(rockimpact))).Explode(gameObject.transform);	
				
			}
			if (theCollision.gameObject.name == "head" || theCollision.gameObject.name == "pelvis" || theCollision.gameObject.tag == "cadaver" )
			{
				var otherModel = theCollision.transform.root;
				// This is the bullet's own transform, so the bullet itself is moved to the contact
				// point before the impact manager is shown it.
				var myImpactObject = transform;
				myImpactObject.position = theCollision.contacts[0].point;
				((impactManager)iManager.GetComponent(typeof(impactManager))).show(myImpactObject);
				if (spatter != null)
				{
					for (var i=0; i < spatter.Length; i++)
					{
						// Each piece is placed up to half a unit toward negative z from the
						// contact.
						var t = Random.Range(0,0.5f);
						spatter[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero; 
						spatter[i].transform.rotation = Quaternion.identity;
						spatter[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
						spatter[i].transform.position = new Vector3(theCollision.contacts[0].point.x,theCollision.contacts[0].point.y,theCollision.contacts[0].point.z - t);
						// Body hits get a small push of force 1 with radius 3, while other hits
						// below use force 250 with radius 25.
						spatter[i].GetComponent<Rigidbody>().AddExplosionForce(1, spatter[i].transform.position, 3, 5);
					}
				}	
			}else	
			{
				if (smokeEffect)
				{
				((bulletimpact)smokeEffect.GetComponent(typeof(bulletimpact))).Explode(gameObject.transform);	
				}
				if (spatter2 != null)
				{
					for (var i=0; i < spatter2.Length; i++)
					{
						var t2 = Random.Range(0,0.5f);
						spatter2[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero; 
						spatter2[i].transform.rotation = Quaternion.identity;
						spatter2[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
						spatter2[i].transform.position = new Vector3(theCollision.contacts[0].point.x,theCollision.contacts[0].point.y,theCollision.contacts[0].point.z - t2);
						spatter2[i].GetComponent<Rigidbody>().AddExplosionForce(250, spatter2[i].transform.position, 25, 455);
					}
				}	
			}
			returnToStartPosition();
		}
		
		
	}
	public virtual void Main(){	}
}
