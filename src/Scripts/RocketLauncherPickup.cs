/*
 * The first time the player enters this volume, it gives the gun on the MainCamera-tagged object
 * weapon 3. It then sets GGF.CheckPoint to nextWayPoint and calls triggerNext on the
 * StopAndPopPath of the Dolly-tagged object.
 */
using UnityEngine;

[System.Serializable]
public class RocketLauncherPickup : MonoBehaviour
{
	public GameObject thePlayer;
	public GameObject theDolly;
	public int nextWayPoint = 63;
	public bool triggered;
	public virtual void Start()
	{
		thePlayer = GameObject.FindGameObjectWithTag("MainCamera");
		theDolly = GameObject.FindGameObjectWithTag("Dolly");
		
	}
	public virtual void Update()
	{
		
	}
	
	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player" && !triggered)
		{
		// Set first so any later entry is ignored.
		triggered = true;
		    ((Gun)thePlayer.GetComponent(typeof(Gun))).SetWeapon(3);
			GGF.CheckPoint = nextWayPoint;
			Debug.Log("Current Point is: " + nextWayPoint + " " + GGF.CurrentPoint );
			((StopAndPopPath)theDolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
		}
			
		
		
	}
	public virtual void Main(){	}
}
