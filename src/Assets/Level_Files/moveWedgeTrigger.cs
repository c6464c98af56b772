/*
 * Acts as a switch the player shoots. The first PBullet to enter sets the checkpoint when
 * AlsoSetCheckPointTo is nonzero. Trigger then swaps in AltMaterial, plays switchSfx, resets and
 * starts the moveSet on ObjectToMove, and advances the Dolly's path.
 */
using System;
using UnityEngine;

[Serializable]
public class moveWedgeTrigger : MonoBehaviour
{

    public GameObject ObjectToMove;
    public bool ResetOnDeath;
    public bool TriggerOff;
    public bool triggered;
    public Material AltMaterial;
    public AudioClip switchSfx;
    public GameObject Dolly;
    public int AlsoSetCheckPointTo;

    // Use this for initialization
    public void Start()
	{
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
    }

    public void Trigger(bool onOroff)
    {
        gameObject.GetComponent<Renderer>().material = AltMaterial;
        GetComponent<AudioSource>().PlayOneShot(switchSfx);
        Debug.Log("Move Wedge Triggered");
        // The move is reset before the Dolly advances and before it is triggered, the same order
        // the gravity scene uses.
        ObjectToMove.GetComponent<moveSet>().ResetToStart();
        Dolly.GetComponent<StopAndPopPath>().triggerNext();
        ObjectToMove.GetComponent<moveSet>().Trigger();
    }

    public void OnTriggerEnter(Collider theCollision)
    {
       if (theCollision.gameObject.tag == "PBullet" && !triggered)
       {
            // Zero leaves GGF.CheckPoint unchanged.
            if (AlsoSetCheckPointTo != 0)
            {
                GGF.CheckPoint = AlsoSetCheckPointTo;
            }
           triggered = true;
           Trigger(true);
       }
    }
}
