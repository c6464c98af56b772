/*
 * Runs a 250-second countdown while Active, showing it on screen as mm:ss and playing warning
 * clips along the way. Each frame, Update formats secs into text and then calls CountDown, so the
 * label shows the value from before that frame's decrement. CountDown adds frame time and removes
 * one second once a full second has built up. When secs reaches zero, Active goes false, which
 * stops both Update and OnGUI. Pause flips Active without changing secs, and restartTimer puts
 * back 250 and sets Active again.
 */
using System;
using UnityEngine;

[Serializable]
public class CommanderElevatorAI : MonoBehaviour
{
	public GameObject thePlayer;
	public AudioClip FourMinute;
	public AudioClip TwoMinute;
	public AudioClip OneMinute;
	public AudioClip ThirtySecs;
	public AudioClip TenSeconds;
	public AudioClip SecondTimer;
	public bool Active;
	
	private int restSeconds;
	private int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	public string text;
	public int secs;
	public float timer;
	public GUIStyle tistyle;
	public GUIStyle tistyle2;

	public CommanderElevatorAI()
	{
		Active = true;
		secs = 250;
	}

	public virtual void Start()
	{
		thePlayer = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void Pause()
	{
		if (Active)
		{
			Active = false;
		}
		else
		{
			Active = true;
		}
	}

	public virtual int getTime()
	{
		return secs;
	}

	public virtual void CountDown()
	{
		timer += Time.deltaTime;
		// timer is reset to 0 rather than reduced by 1, so any leftover fraction is dropped; a
		// single 2.5-second frame still removes only one second.
		if (!(timer < 1f))
		{
			secs -= 1;
			// Each clip plays on the exact tick that makes secs equal its value, and SecondTimer
			// plays on each of the last five ticks.
			if (secs == 240) GetComponent<AudioSource>().PlayOneShot(FourMinute);
			if (secs == 120) GetComponent<AudioSource>().PlayOneShot(TwoMinute);
			if (secs == 60) GetComponent<AudioSource>().PlayOneShot(OneMinute);
			if (secs == 30) GetComponent<AudioSource>().PlayOneShot(ThirtySecs);
			if (secs == 10) GetComponent<AudioSource>().PlayOneShot(TenSeconds);
			if (secs == 5) GetComponent<AudioSource>().PlayOneShot(SecondTimer);
			if (secs == 4) GetComponent<AudioSource>().PlayOneShot(SecondTimer);
			if (secs == 3) GetComponent<AudioSource>().PlayOneShot(SecondTimer);
			if (secs == 2) GetComponent<AudioSource>().PlayOneShot(SecondTimer);
			if (secs == 1) GetComponent<AudioSource>().PlayOneShot(SecondTimer);
			timer = 0;
		}
		// This is checked outside the tick block, so a secs of 0 set through setTime also stops
		// the timer on the next Update.
		if (secs == 0)
		{
			Active = false;
		}
	}

	public virtual int currentTime()
	{
		return secs;
	}

	public virtual void setTime(int time)
	{
		secs = time;
	}

	public virtual void restartTimer()
	{
		Active = true;
		secs = 250;
	}

	public virtual void Update()
	{
		if (Active)
		{
			// For example, secs 125 gives 125 / 60 = 2 and 125 % 60 = 5, so the text is "02:05".
			displaySeconds = secs % 60;
			displayMinutes = secs / 60;
			text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
			CountDown();
		}
	}

	public virtual void OnGUI()
	{
		if (Active)
		{
			// The screen size is divided by GGF.nw and GGF.nh, so labels placed in those units
			// stretch to fill the real screen.
			float num = (float)Screen.width / GGF.nw;
			float num2 = (float)Screen.height / GGF.nh;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(num, num2, 1f));
			// Both labels use the same text 2 units apart, and tistyle is drawn over tistyle2.
			GUI.Label(new Rect(GGF.nw / 2 - 30, 20, 100, 50), "TouchDown in: " + text, tistyle2);
			GUI.Label(new Rect(GGF.nw / 2 - 32, 20, 100, 50), "TouchDown in: " + text, tistyle);
		}
	}
}
