/*
 * On the first Player entry, plays sfx through this object's AudioSource and calls ResetAndStop on
 * the Shaft's moveSet; triggered keeps it from repeating.
 */
using System;
using UnityEngine;

[Serializable]
public class stopShaftMovement : MonoBehaviour
{

    public GameObject Shaft;
    public AudioClip sfx;
    public bool triggered;

    // Use this for initialization
    public void Start()
    {
    }

    public void OnTriggerEnter(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "Player" && !triggered)
        {
            triggered = true;
            GetComponent<AudioSource>().PlayOneShot(sfx);
            Shaft.GetComponent<moveSet>().ResetAndStop();
        }
    }
}
