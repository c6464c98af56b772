/*
 * Shows an overlay texture that jumps to full and fades away when Splat is called. The fade takes
 * one second when speed is true and four seconds otherwise. Because falpha starts at zero, nothing
 * shows before the first Splat.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraGoo : MonoBehaviour
{	
	private float falpha;
	private bool ffading = false;
	public Texture blackOverlay;
	
	public virtual void Splat(bool speed)
	{
		
		if (speed)
		{
		StartCoroutine(Fade(1,false,false));
		}
		else
		{
		StartCoroutine(Fade(4,false,false));
		}
	}	
	public virtual IEnumerator Fade(float fadeTime, bool fin, bool hold)
	{
		// A Splat that arrives during a running fade is ignored instead of restarting it.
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
	public virtual void OnGUI()
	{
		var ratiox = Screen.width / GGF.nw;
		var ratioy = Screen.height / GGF.nh;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity,new Vector3(ratiox, ratioy, 1));
		
		if (!GGF.gamePaused)
		{
		var overlayColor = GUI.color;
		overlayColor.a = falpha;
		GUI.color = overlayColor;
		GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), blackOverlay,ScaleMode.StretchToFill,true);
		overlayColor = GUI.color;
		overlayColor.a = 1;
		GUI.color = overlayColor;
		
	
		}
	}

	public virtual void Main(){	}
}
