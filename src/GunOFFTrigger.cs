/*
 * Turns off the main camera's Gun through ToggleOff when an object tagged Player enters this
 * trigger; the camera is looked up once in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class GunOFFTrigger : MonoBehaviour
{
	public GameObject MainCamera;

	public GunOFFTrigger()
	{
	}

	public virtual void Start()
	{
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			((Gun)MainCamera.GetComponent(typeof(Gun))).ToggleOff();
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
