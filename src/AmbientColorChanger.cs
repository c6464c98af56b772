/*
 * Fades the scene's ambient light from the colour captured at Start to color2 once the player
 * enters this trigger, easing over lerpTime seconds. returnToOriginal reverses the fade direction.
 * The starting colour is also copied to GGF.originalAmbient.
 */
using System;
using UnityEngine;

[Serializable]
public class AmbientColorChanger : MonoBehaviour
{
	public bool triggered;

	public Color currentColor;

	public Color color2;

	public float duration;

	public bool loop;

	public float currentLerpTime;

	public bool returnToOriginal;

	public float lerpTime;

	public AmbientColorChanger()
	{
		color2 = new Vector4(0.1f, 0.1f, 0.1f, 0.1f);
		duration = 1.4f;
		lerpTime = 1f;
	}

	public virtual void Start()
	{
		currentColor = RenderSettings.ambientLight;
		GGF.originalAmbient = currentColor;
	}

	public virtual void Update()
	{
		if (triggered)
		{
			currentLerpTime = currentLerpTime + Time.deltaTime;
			if (!(currentLerpTime <= lerpTime))
			{
				currentLerpTime = lerpTime;
				triggered = false;
			}
			// Progress runs from 0 to 1 and is eased by sin(p·π/2), so the colour changes quickly
			// at first and slows near the end: at p = 0.5 the blend is about 0.71.
			float num = currentLerpTime / lerpTime;
			num = Mathf.Sin(num * 3.1415927f * 0.5f);
			if (!returnToOriginal)
			{
				RenderSettings.ambientLight = Color.Lerp(currentColor, color2, num);
			}
			else
			{
				RenderSettings.ambientLight = Color.Lerp(color2, currentColor, num);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider theCollider)
	{
		if (theCollider.gameObject.tag == "Player")
		{
			Debug.Log("Change Color over time...");
			// A player entering again while a fade is running does not restart it.
			if (!triggered)
			{
				currentLerpTime = 0;
				triggered = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
