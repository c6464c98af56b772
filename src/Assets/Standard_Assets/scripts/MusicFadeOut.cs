/*
 * When the Player first enters this trigger, fades the AudioSource on ObjectwithMusic to silence
 * by lowering its volume by 0.1 every 0.2 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MusicFadeOut : MonoBehaviour
{
	public GameObject ObjectwithMusic;

	public float Volume;

	public bool triggered;

	public MusicFadeOut()
	{
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator FadeOut()
	{
		Volume = ObjectwithMusic.GetComponent<AudioSource>().volume;
		// Runs up to 1000 passes, and once Volume reaches zero the remaining passes skip without
		// waiting. For example, a start volume of 0.5 ends after about five steps, roughly one
		// second.
		for (int i = 0; i < 1000; i++)
			if (!(Volume <= 0))
			{
				Volume -= 0.1f;
				ObjectwithMusic.GetComponent<AudioSource>().volume = Volume;
				yield return new UnityEngine.WaitForSeconds(0.2f);
			}
		// Clamps to zero, since the last step can leave Volume slightly below it.
		ObjectwithMusic.GetComponent<AudioSource>().volume = 0;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player" && !triggered)
		{
			triggered = true;
			StartCoroutine(FadeOut());
		}
	}
}
