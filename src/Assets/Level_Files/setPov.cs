/*
 * On the first Player entry, starts FOVController.ZoomTo on the MainCamera-tagged object with
 * fadetime, hold, InOut and newpov (65 by default).
 */
using System;
using UnityEngine;

[Serializable]
public class setPov : MonoBehaviour
{

	public GameObject MainCamera;
	public float fadetime = 2;
	public int newpov = 65;
	public bool InOut = true;
    public bool hold;
	public bool triggered;


	public void Start()
	{
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}

	// Update is called once per frame
	public void Update () 
	{
	
	}


	public void OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "Player" && !triggered)
        {
            triggered = true;    
            // The coroutine runs on this component, so disabling or destroying this object stops
            // the zoom partway.
            StartCoroutine(MainCamera.GetComponent<FOVController>().ZoomTo(fadetime, hold, InOut, newpov));
        }
    }
}
