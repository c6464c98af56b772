/*
 * Runs a gravity switch when the player enters this trigger. Start hides the controller and
 * Hatch1. Entry starts resetGravity, which swaps which controller and hatch are visible, plays a
 * countdown and waits four seconds. It then turns on gravity for every box, plays the rotation
 * sound, resets, points and starts the moveSet on ObjectToMove, and advances the Dolly's path.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class gravityreversalscene : MonoBehaviour
{
    public GameObject[] boxes;
    public GameObject controller;
    public GameObject controller2;
    public GameObject Dolly;
    public GameObject ObjectToMove;
    public AudioClip RotationSfx;
    public AudioClip CountDownSfx;
    public GameObject Hatch1;
    public GameObject Hatch2;
    public string Direction = "Down";
    public float newY = -15f;
    public bool followPlayer;


    public void Start()
    {
        controller.GetComponent<Renderer>().enabled = false;
        Dolly = GameObject.FindGameObjectWithTag("Dolly");
        Hatch1.GetComponent<Renderer>().enabled = false;

    }

    public IEnumerator resetGravity()
	{
        controller.GetComponent<Renderer>().enabled = true;
        controller2.GetComponent<Renderer>().enabled = false;
        Hatch1.GetComponent<Renderer>().enabled = true;
        Hatch2.GetComponent<Renderer>().enabled = false;
        GetComponent<AudioSource>().PlayOneShot(CountDownSfx);
        yield return new WaitForSeconds(4);

        // Each entry in boxes needs a Rigidbody, or the loop throws before the sound and movement
        // that follow.
        for (var x = 0; x < boxes.Length; x++)
        {
            boxes[x].GetComponent<Rigidbody>().useGravity = true;
        }

        GetComponent<AudioSource>().PlayOneShot(RotationSfx);
        ObjectToMove.GetComponent<moveSet>().ResetToStart();
        ObjectToMove.GetComponent<moveSet>().SetDirection(Direction, followPlayer, newY);
        Dolly.GetComponent<StopAndPopPath>().triggerNext();
        ObjectToMove.GetComponent<moveSet>().Trigger();
	}

    public void OnTriggerEnter(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "Player")
        {
            // Nothing latches this, so each Player entry starts a separate sequence.
            StartCoroutine(resetGravity());
        }
    }


    // Update is called once per frame
    public void Update()
    {
        
    }
}
