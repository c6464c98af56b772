/*
 * Scrolls the renderer's main texture over time to animate a moving surface.
 */
using UnityEngine;

[System.Serializable]
public class conveyorTexture : MonoBehaviour 
{
	public float scrollSpeed = 5;
	public float offset = 0;
	public float rotate = 0;
	public bool rotateboth = false;
	// Update is called once per frame
	public virtual void Update () 
	{
		// The offset falls by scrollSpeed / 10 per second, 0.5 at the default 5, and rotateboth
		// applies it to both axes.
		offset -= Time.deltaTime * (scrollSpeed/10);
		if(rotateboth)
			GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset,offset));
		else
			GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(offset,0));
	}
	
}
