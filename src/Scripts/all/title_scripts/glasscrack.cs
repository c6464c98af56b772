/*
 * Keeps the renderer hidden until the first trigger entry by a collider tagged "PBullet" or
 * "EXPLODER". At that point it shows the renderer and plays overlaySFX once through the
 * AudioSource. triggered then stays true, so later hits do nothing.
 */
using UnityEngine;

[System.Serializable]
public class glasscrack : MonoBehaviour
{


    public AudioClip overlaySFX;
    public bool triggered = false;

    virtual public void Start()
    {
        this.gameObject.GetComponent<Renderer>().enabled = false;
    }
	virtual public  void OnTriggerEnter(Collider theCollider)
	{
        if ((theCollider.gameObject.tag == "PBullet") || (theCollider.gameObject.tag == "EXPLODER"))

            if (triggered == false)
            {
                triggered = true;
                this.gameObject.GetComponent<Renderer>().enabled = true;
                this.GetComponent<AudioSource>().PlayOneShot(overlaySFX);

            }
	}
}
