/*
 * Toggles this object's renderer on and off at random whole-second intervals of 1 to 3 seconds,
 * drawing a new interval after each toggle.
 */
using System;
using UnityEngine;

[Serializable]
public class lightsblinking : MonoBehaviour
{
	public float min;

	public float max;

	int current;

	public bool on;

	public float timer;

	public lightsblinking()
	{
		min = 1f;
		max = 4f;
		on = true;
	}

	public virtual void Start()
	{
		current = (int)UnityEngine.Random.Range(min, max);
	}

	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		if (!(timer < current))
		{
			// on is the inverse of visibility: it turns false when the renderer is shown.
			if (on)
			{
				on = false;
				gameObject.GetComponent<Renderer>().enabled = true;
			}
			else
			{
				on = true;
				gameObject.GetComponent<Renderer>().enabled = false;
			}
			current = (int)UnityEngine.Random.Range(min, max);
			timer = 0;
		}
	}

	public virtual void Update()
	{
		CountUp();
	}
}
