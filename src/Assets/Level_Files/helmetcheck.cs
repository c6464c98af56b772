/*
 * Shows makeMeDissapear's renderer when the seconds counter reaches triggeron and hides it at
 * triggeroff: on at 1 and off at 34 by default. triggereda and triggeredb latch each change, so
 * each happens at most once even though a counted second spans many frames. startOff hides the
 * renderer at Start.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class helmetcheck : MonoBehaviour
{

    public GameObject makeMeDissapear;
    public bool triggereda, triggeredb;
    public int triggeron = 1;
    public int triggeroff = 34;
    public int sec;
    public float timer;
    public bool startOff;

    public void Start()
    {
        if (startOff)
        {
            makeMeDissapear.GetComponent<Renderer>().enabled = false;
        }
    }

    public void CountUp()
    {
        timer = timer + Time.deltaTime;
        if (timer >= 1)
        {
            sec++;
            timer = 0;
        }
    }

    public void triggerOn()
    {
        if (!triggereda)
        {
            makeMeDissapear.GetComponent<Renderer>().enabled = true;
            triggereda = true;
        }
    }

    public void triggerOff()
    {
        if (!triggeredb)
        {
            makeMeDissapear.GetComponent<Renderer>().enabled = false;
            triggeredb = true;
        }
    }

    public IEnumerator yieldit()
    {
        yield return new WaitForSeconds(0.1f);
        triggerOff();
    }

    // Update is called once per frame
    public void Update()
    {
        CountUp();

        if (sec == triggeron)
        {
            triggerOn();
        }
       
        // When both times are equal, the hide waits 0.1 seconds so the object is briefly visible
        // instead of hidden in the frame it appears. The coroutine starts on every frame of that
        // second, but triggeredb allows only one hide.
        if (triggeron == triggeroff && sec == triggeron)
        {
            StartCoroutine(yieldit());
        }
        else
            if (sec == triggeroff)
            {
                triggerOff();
            }
    }

}
