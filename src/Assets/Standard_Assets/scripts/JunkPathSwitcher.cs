/*
 * On the first Player entry, starts a coroutine that turns off the junkForConveyor on PathOff.
 * Unless DontSwitch is set, it then turns on the junkForConveyor on PathOn half a second later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class JunkPathSwitcher : MonoBehaviour
{
	public bool DontSwitch;

	public GameObject PathOff;

	public GameObject PathOn;

	public bool triggered;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator pathSwitch()
	{
		if (DontSwitch)
			((junkForConveyor)PathOff.GetComponent(typeof(junkForConveyor))).Off();
		else
		{
			((junkForConveyor)PathOff.GetComponent(typeof(junkForConveyor))).Off();
			// Pause of 0.5 seconds between the Off call on the old path and the On call on the new
			// one.
			yield return new WaitForSeconds(0.5f);
			((junkForConveyor)PathOn.GetComponent(typeof(junkForConveyor))).On();
		}
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player" && !triggered)
		{
			triggered = true;
			StartCoroutine(pathSwitch());
		}
	}
}
