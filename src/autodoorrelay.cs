/*
 * The first time a Player-tagged collider enters this trigger, the AutomaticDoor on DoorTrigger is
 * closed; triggered stays set, so this fires once per instance.
 */
using UnityEngine;
  [System.Serializable]
  public class autodoorrelay : MonoBehaviour
  {
 	public bool triggered;
 	public GameObject DoorTrigger;
  	// Use this for initialization
     public virtual void Start () 
     {
    	
  	  }
  	
  	// Update is called once per frame
  	public virtual void Update () 
  	{
	  }
    public virtual void OnTriggerEnter(Collider theCollider)
    {
    if (theCollider.gameObject.tag == "Player")
      {
      	if (!triggered)
      	{
      	triggered = true;
      	((AutomaticDoor)DoorTrigger.GetComponent(typeof(AutomaticDoor))).Close();
      	}
      }
    }
}
