/*
 * Draws a full-screen overlay whose alpha comes from the Fade coroutine. Start fades it out over
 * 1.5 or 2.5 seconds, depending on slowfade, and FadeIn does the same over one second. FadeOut
 * fades it to full and holds it there.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraFader : MonoBehaviour
{	
	/// <summary>
	/// Starts at 1 so the screen is covered before the opening fade begins.
	/// </summary>
	private float falpha = 1;
	private bool ffading = false;
	public Texture blackOverlay;
	public bool slowfade;
	
	public virtual void Start()
	{
		
	GGF.gamePaused = false;
		
		if (!slowfade)
		{
		StartCoroutine(Fade(1.5f,false,false));
		}
		else
		{
		StartCoroutine(Fade(2.5f,false,false));	
		}
	}	
	public virtual void FadeIn()
	{
		
		StartCoroutine(Fade(1,false,false));
	}
	public virtual void FadeOut()
	{
		StartCoroutine(Fade(1,true,true));
	}	
	/// <summary>
	/// t grows by frame time divided by fadeTime, so a fadeTime of 2 at 0.02 seconds per frame
	/// takes 100 frames. When hold is true, ffading stays set, so any later call returns at once
	/// and the overlay stays as it ended.
	/// </summary>
	public virtual IEnumerator Fade(float fadeTime, bool fin, bool hold)
	{
		if (ffading) 
			yield break;
	
		ffading = true;
		float t = 0;
	
		while (t < 1) {
			t +=  Time.deltaTime / fadeTime;
			falpha = Mathf.Clamp01(!fin ? 1 - t : t);
			yield return null;
 		}
		if (!hold)
		{
		ffading = false;
		}
	
	}

	public virtual void Update()
	{

	}
	public virtual void OnGUI()
	{
		var ratiox = Screen.width / GGF.nw;
		var ratioy = Screen.height / GGF.nh;
		
		// Scales GUI laid out in GGF.nw by GGF.nh units to the real screen size.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity,new Vector3(ratiox, ratioy, 1));
		
		if (!GGF.gamePaused)
		{
		var overlayColor = GUI.color;
		overlayColor.a = falpha;
		GUI.color = overlayColor;
		GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), blackOverlay,ScaleMode.StretchToFill,true);
		// Puts the alpha back to 1 so other GUI drawing is not tinted.
		overlayColor = GUI.color;
		overlayColor.a = 1;
		GUI.color = overlayColor;
		
	
		}
	}

	public virtual void Main(){	}
}
