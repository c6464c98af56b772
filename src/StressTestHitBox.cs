/*
 * The first time a Player-tagged collider enters this trigger, the FIRSTPLAYOPTIMIZER on the main
 * camera is ended; the triggered latch makes later entries do nothing.
 */
using UnityEngine;
  [System.Serializable]
  public class StressTestHitBox : MonoBehaviour
  {
  	public GameObject MainCamera;
 	public bool triggered;
  	// Use this for initialization
     public virtual void Start () 
     {
    	MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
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
      	((FIRSTPLAYOPTIMIZER)MainCamera.GetComponent(typeof(FIRSTPLAYOPTIMIZER))).End();
      	}
      }
    }
}
