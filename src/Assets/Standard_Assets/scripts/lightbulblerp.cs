/*
 * Every frame, blends a Light's colour between col1 and col4. At random intervals, col4 alternates
 * between col2 and col3.
 */
using System;
using UnityEngine;

[Serializable]
public class lightbulblerp : MonoBehaviour
{
	public float min;

	public float max;

	int current;

	public Color col1;

	public Color col2;

	public Color col3;

	public Color col4;

	public bool on;

	public float timer;

	public float duration;

	public float t;

	public Light alight;

	public lightbulblerp()
	{
		min = 1f;
		max = 4f;
		col1 = Color.blue;
		col2 = Color.red;
		col3 = Color.yellow;
		col4 = Color.yellow;
		on = true;
		duration = 1f;
	}

	public virtual void Start()
	{
		// Truncating a float in [1, 4] gives an interval of 1 to 3 seconds, and 4 only when the
		// range returns exactly 4.
		current = (int)UnityEngine.Random.Range(min, max);
	}

	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		t += Time.deltaTime / duration;
		if (!(timer < current))
		{
			if (on)
			{
				on = false;
				col4 = col2;
			}
			else
			{
				on = true;
				col4 = col3;
			}
			current = (int)UnityEngine.Random.Range(min, max);
			timer = 0;
		}
		// PingPong(t, 2) runs from 0 to 2 and back, and Lerp clamps anything above 1. With
		// duration 1, the colour blends toward col4 for one second, holds col4 for two, then
		// blends back.
		alight.color = Color.Lerp(col1, col4, Mathf.PingPong(t, 2f));
	}

	public virtual void Update()
	{
		CountUp();
	}
}
