/*
 * When a collider tagged "Player" enters this trigger, Update starts counting whole seconds
 * through CountUp. Once secs reaches WaitUntil, the Explode coroutine fires each emitter in
 * Explosions in array order, 0.2 seconds apart, and the count stops and resets. Another entry
 * starts the cycle again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleExplosions : MonoBehaviour
{


    public GameObject[] Explosions;

    public bool triggered = false;
    public float WaitUntil = 5.2f;
    public int secs = 0;
    public float timer = 0;

    virtual public void Start()
    {

    }

    virtual public void CountUp()
    {
        timer += Time.deltaTime;
        // timer goes back to 0 instead of having 1 subtracted, so the part of a frame past one
        // second is dropped.
        if (timer >= 1)
        {
            secs += 1;
            timer = 0;
        }


        // secs is whole seconds, so with WaitUntil at 5.2 the check fails at 5 and passes at 6.
        if (secs >= WaitUntil)
        {
            StartCoroutine_Auto(Explode());
            triggered = false;
            secs = 0;
        }
    }

    virtual public IEnumerator Explode()
    {

        for (int i = 0; i < Explosions.Length; i++)
        {
            yield return new WaitForSeconds(.2f);
            Explosions[i].GetComponent<ParticleEmitter>().Emit();
        }

    }

	virtual public  void Update()
	{
		if (triggered == true)
			CountUp ();
	}

    virtual public void OnTriggerEnter(Collider thecollider)
    {
        if (thecollider.gameObject.tag == "Player")
            triggered = true;
        


    }
}
