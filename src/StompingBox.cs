/*
 * Plays a stomp animation and runs a repeating 1.5-second cycle in CountUp that plays stompSfx
 * once each cycle at 0.4 seconds. With DelayStart, both the animation and the cycle wait DelayFor
 * seconds. The cycle keeps its own timer, separate from the animation's time.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StompingBox : MonoBehaviour
{
	public int secs;

	public float timer;

	public bool On;

	public bool playing;

	public AudioClip stompSfx;

	public float timers;

	public float SfxPlaysOn;

	public float restartOn;

	public float DelayFor;

	public bool DelayStart;

	public string Animate;

	public StompingBox()
	{
		On = true;
		SfxPlaysOn = 0.4f;
		restartOn = 1.5f;
		DelayFor = 1f;
		Animate = "stompp";
	}

	public virtual void Start()
	{
		if (DelayStart)
		{
			On = false;
			StartCoroutine(Delay());
		}
		else
		{
			On = true;
			GetComponent<Animation>().Play(Animate);
		}
	}

	public virtual void Sfx()
	{
		// The timer check passes every frame from 0.4 s until the reset, so playing limits the
		// sound to once per cycle.
		if (!playing)
		{
			playing = true;
			GetComponent<AudioSource>().PlayOneShot(stompSfx);
		}
	}

	public virtual void CountUp()
	{
		timers = timers + Time.deltaTime;
		if (!(this.timers < SfxPlaysOn))
		{
			Sfx();
		}
		if (!(this.timers < restartOn))
		{
			playing = false;
			timers = 0;
		}
	}

	public virtual IEnumerator Delay()
	{
		yield return new WaitForSeconds(DelayFor);
		GetComponent<Animation>().Play(Animate);
		On = true;
	}

	public virtual void Update()
	{
		if (On)
		{
			CountUp();
		}
	}

	public virtual void Main()
	{
	}
}
