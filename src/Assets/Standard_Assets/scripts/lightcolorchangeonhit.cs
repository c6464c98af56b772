/*
 * Once the Player first enters this trigger, Update blends a Light between col1 and col4 every
 * frame from then on.
 */
using System;
using UnityEngine;

[Serializable]
public class lightcolorchangeonhit : MonoBehaviour
{
	public float min;

	public float max;

	int current;

	public Color col1;

	public Color col4;

	public bool on;

	public float timer;

	public float duration;

	public float t;

	public Light alight;

	public bool triggered;

	public lightcolorchangeonhit()
	{
		min = 1f;
		max = 2f;
		col1 = Color.yellow;
		col4 = Color.red;
		on = true;
		duration = 1f;
	}

	public virtual void Start()
	{
		current = (int)UnityEngine.Random.Range(min, max);
	}

	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		t += Time.deltaTime / duration;
		if (!(timer < 1))
			timer = 0;
		// Only t drives the colour. PingPong(t, 2) with Lerp's clamp gives one second of blending
		// toward col4, two seconds holding it, then one second blending back.
		alight.color = Color.Lerp(col1, col4, Mathf.PingPong(t, 2f));
	}

	public virtual void Update()
	{
		if (triggered)
			CountUp();
	}

	public virtual void OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "Player" && !triggered)
			triggered = true;
	}
}
