/*
 * Plays a short sprite-sheet flash: fireOnce arms it, then each Update turns the billboard to face
 * the Player-tagged object, selects a tile of the texture grid from the clock and shows the
 * renderer until frameCount frames have passed, then hides it again.
 */
using UnityEngine;

[System.Serializable]
public class muzzleflash : MonoBehaviour {
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 1;
	public bool isActive = false;
	public float framesPerSecond = 20.0f;
	public int frameCount = 4;
	private GameObject Player;
	private int cnt;
	
	void Start ()
	{
		isActive = false;
		Player = GameObject.FindGameObjectWithTag("Player");
		GetComponent<Renderer>().enabled = false;
	}
	
	public void fireOnce() {
		cnt = 0;
		isActive = true;
	}

	void Update ()
	{
		if (isActive) {
    		transform.LookAt(Player.transform.position);
			// The tile comes from elapsed game time rather than from cnt. For example, with
			// Time.time 1.3, 20 fps and a 4x1 grid, index 26 % 4 = 2, size (0.25, 1), uIndex 2,
			// vIndex 0, giving offset (0.5, 0).
			int index = (int)(Time.time * framesPerSecond);
			index = index % (uvAnimationTileX * uvAnimationTileY);
			var size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
			var uIndex = index % uvAnimationTileX;
			var vIndex = index / uvAnimationTileX;
			// V is measured from the top of the texture, so row 0 is the upper band.
			var offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
			GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
			GetComponent<Renderer>().material.SetTextureScale ("_MainTex", size);
			GetComponent<Renderer>().enabled = true;
			cnt++;
			// cnt counts Update frames since fireOnce, so the flash lasts frameCount rendered
			// frames whatever the frame rate.
			if (cnt == frameCount) {
				isActive = false;
				GetComponent<Renderer>().enabled = false;
			}
		}
	}
}
