/*
 * When relicReady and fireRelic are both set, toggles bullet time by easing Time.timeScale between
 * 1 and minTimeScale over transitionTime real seconds. relicReady is cleared so the toggle fires
 * once per arming, and any transition already running is stopped first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class relicweapon : MonoBehaviour 
{
	public float minTimeScale = 0.5f;
	public float transitionTime = 0.5f;
	public bool isBulletTime = false;
	public bool relicReady;
	public bool fireRelic;
	
			
	public virtual void Update()
	{
		if(relicReady && fireRelic)
		{
			relicReady = false;
			StopCoroutine("ToggleBulletTime");
			StartCoroutine("ToggleBulletTime");
		}
	}
 
	public virtual IEnumerator ToggleBulletTime()
	{
		isBulletTime = !isBulletTime;
		
		float start = Time.timeScale;
		float target = isBulletTime ? minTimeScale : 1f;
		float t = 0;
		
		float lastTick = Time.realtimeSinceStartup;
		
		while(t <= 1.0f)
		{
			// Uses real time, because deltaTime shrinks with timeScale. This keeps the transition
			// length fixed in real seconds.
			t += (Time.realtimeSinceStartup - lastTick) * (1.0f / transitionTime);
			
			lastTick = Time.realtimeSinceStartup;
			Time.timeScale = Mathf.Lerp(start, target, t);
			// Scales the physics step with timeScale, starting from a 0.02-second base.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			
			yield return null;
		}
	}
 
	public virtual void OnGUI()
	{
		GUI.Box(new Rect(Screen.width - 150, Screen.height - 50, 75, 25), Time.timeScale.ToString());
	}
}
