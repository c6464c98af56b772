using UnityEngine;
using System.Collections;

// The camera's white flash: an explosion or a hit glows the screen white, then the glow fades away.
[System.Serializable]
public class WhiteGlow : MonoBehaviour
{
	private float galpha = 0;
	private bool gfading = false;
	public Texture whiteOverlay;

	// Fades the glow over t seconds: out from full white, or in to white when relative;
	// with noRelease the glow holds and no other fade can start.
	public virtual IEnumerator Fade(float t, bool relative, bool noRelease)
	{
		if (gfading)
			yield break;

		gfading = true;
		float f = 0;

		while (f < 1) {
			f += Time.deltaTime / t;
			galpha = Mathf.Clamp01(!relative ? 1 - f : f);
			yield return null;
		}
		if (!noRelease)
		{
		gfading = false;
		}
	}

	public virtual void OnGUI()
	{
		var ratiox = Screen.width / GGF.nw;
		var ratioy = Screen.height / GGF.nh;

		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity,new Vector3(ratiox, ratioy, 1));

		var overlayColor = GUI.color;
		overlayColor.a = galpha;
		GUI.color = overlayColor;
		GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), whiteOverlay,ScaleMode.StretchToFill,true);
		overlayColor = GUI.color;
		overlayColor.a = 1;
		GUI.color = overlayColor;
	}
}
