/*
 * Shows a logo that fades in, holds, fades out, and then displays a "loading preferences" label.
 * FadeLogo runs two Fade coroutines in sequence, and both write the shared falpha that OnGUI
 * reads. While one fade runs, ffading makes any new Fade call return at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class miteviklogo : MonoBehaviour 
{

	private float falpha;
	private bool ffading;
	public Texture MiteVikLogo;
	public bool loading;
	public GUIStyle Timestyle;
	
	public virtual void Start () 
	{
		StartCoroutine(FadeLogo());
	}
	public virtual IEnumerator FadeLogo () 
	{
		StartCoroutine(Fade(1.0f, true));
		// The two-second wait outlasts the one-second fade-in, so ffading is clear when the
		// fade-out starts. A longer fade-in would make the fade-out be skipped.
		yield return new WaitForSeconds(2);
		StartCoroutine(Fade(1.0f, false));
		yield return new WaitForSeconds(1);
		loading = true;
	}
	
	public virtual IEnumerator Fade(float fadeTime, bool fin)
	{
		if (ffading) yield break;
		ffading = true;
		float t = 0;
		while(t < 1)
		{
			t += Time.deltaTime/fadeTime;
			// t climbs from 0 past 1. Fading in gives alpha t and fading out gives 1 - t, and the
			// clamp keeps the last frame's overshoot inside 0..1.
			falpha = Mathf.Clamp01((fin)?0+t:1-t);
			yield return null;
		}
		ffading = false;
	}
	public virtual void Update () 
	{
	}
	public virtual void OnGUI()
	{
		// Scales the GUI so that a layout made in GGF.nw by GGF.nh units stretches to fill the
		// screen.
		float ratioWidth = Screen.width / GGF.nw;
		float ratioHeight = Screen.height / GGF.nh;
		
		GUI.matrix = Matrix4x4.TRS(
			new Vector3(0, 0, 0), 
			Quaternion.identity, 
			new Vector3(ratioWidth, ratioHeight, 1));
		
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, falpha);
		GUI.DrawTexture(new Rect (GGF.nw / 2 - 200, GGF.nh / 2 -128, 400, 240), MiteVikLogo, ScaleMode.ScaleToFit, true);
		// Alpha is restored so that the label below draws opaque.
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 1);
		if(loading)
			GUI.Label(new Rect (10,10,140,50),"loading preferences", Timestyle); 
	
	}
}
