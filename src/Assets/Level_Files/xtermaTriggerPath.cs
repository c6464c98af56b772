/*
 * Advances the Dolly's StopAndPopPath each time any Enemy-tagged collider enters this trigger;
 * with no latch, repeated entries advance it again.
 */
using System;
using UnityEngine;

[Serializable]
public class xtermaTriggerPath : MonoBehaviour {

    public GameObject Dolly;

	// Use this for initialization
	public void Start ()
    {
        Dolly = GameObject.FindGameObjectWithTag("Dolly");
    }

    public void OnTriggerEnter(Collider theCollider)
    {
        if (theCollider.gameObject.tag == "Enemy")
        {
            Dolly.GetComponent<StopAndPopPath>().triggerNext();
        }
    }
}
