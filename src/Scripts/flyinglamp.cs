/*
 * A lamp enemy that stays dark until the MainCamera-tagged object comes within viewDistance, then
 * lights up, plays its takeoff animation and switches to flying. explode breaks it once, hiding
 * the lamp and dropping its prepared debris pieces under physics.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class flyinglamp : MonoBehaviour
{
	public GameObject theLight;

	public AudioClip breakSfx;

	public bool alive;

	public bool looping;

	public GameObject[] Debris;

	public bool spawned;

	public GameObject PlayerObject;

	public GameObject lamp;

	public float viewDistance;

	public flyinglamp()
	{
		alive = true;
		viewDistance = 14f;
	}

	public virtual void Awake()
	{
		PlayerObject = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public virtual void Start()
	{
		// Debris starts hidden and without collision, ready for explode to switch it on.
		theLight.GetComponent<Light>().intensity = 0f;
		for (int i = 0; i < Debris.Length; i++)
		{
			Debris[i].gameObject.GetComponent<Collider>().enabled = false;
			Debris[i].gameObject.GetComponent<Renderer>().enabled = false;
		}
	}

	public virtual void Update()
	{
		float distance = Vector3.Distance(transform.position, PlayerObject.transform.position);
		// Fires only when strictly closer than viewDistance; spawned keeps the coroutine from
		// restarting on later frames.
		if (!(distance >= viewDistance))
		{
			if (!spawned)
			{
				spawned = true;
				StartCoroutine(turnOn());
			}

		}
	}

	public virtual IEnumerator turnOn()
	{
		theLight.GetComponent<Light>().intensity = 5f;
		GetComponent<Animation>().Play("takeoff");
		// Waits one frame at a time until takeoff finishes before starting the fly animation.
		while (GetComponent<Animation>().IsPlaying("takeoff"))
		{
			yield return null;
		}

		GetComponent<Animation>().Play("fly");
	}

	public virtual void explode()
	{
		if (alive)
		{
			alive = false;
			lamp.GetComponent<Renderer>().enabled = false;
			theLight.GetComponent<Light>().intensity = 0f;
			GetComponent<AudioSource>().PlayOneShot(breakSfx);
			for (int i = 0; i < Debris.Length; i++)
			{
				Debris[i].gameObject.GetComponent<Collider>().enabled = true;
				Debris[i].gameObject.GetComponent<Renderer>().enabled = true;
				// Making each piece non-kinematic lets gravity and collisions scatter it.
				Debris[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
			}

		}
	}
}
