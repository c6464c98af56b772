using System;
using UnityEngine;

[Serializable]
public class moveExtermalevel8 : MonoBehaviour
{

    public GameObject xterma;
    public bool triggered;

    // Use this for initialization
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {

    }

    /// <summary>
    /// OnTriggerStay runs on every physics step while the player is inside; triggered limits
    /// ActiveOnTrigger to the first one.
    /// </summary>
    public void OnTriggerStay(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "Player" && !triggered)
        {
            triggered = true;
            xterma.GetComponent<XtermaAI>().ActiveOnTrigger();
        }
    }
}
