/*
 * Scrolls the credit lines in tetx upward at speed units per second and fades each line by its
 * height on screen. On start it sets GGF.Cheats to 1, saves preferences and plays the optional
 * ending audio.
 */
using UnityEngine;

[System.Serializable]
public class EndingCredits : MonoBehaviour
{
	public string[]tetx;
	public float off;
	public int speed = 20;
	public AudioClip EndingAudio;
	public GUIStyle style;


	
	public int textWidth;
	public int textS = 18;



	
	public virtual void Start()
	{
		GGF.Cheats = 1;
		GGF.savePreferences();
		if(EndingAudio)
		{
			GetComponent<AudioSource>().PlayOneShot(EndingAudio);
		}

	}
	public virtual void OnGUI() 
	{
		float ratiox = Screen.width / GGF.nw;
		float ratioy = Screen.height / GGF.nh;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity,new Vector3(ratiox, ratioy, 1));
		
		off -= Time.deltaTime * speed;
		for (var i = 0; i < tetx.Length;i++)
		{
			// Alpha is the sine of y taken as part of a half turn over GGF.nh. It is zero at the
			// top and bottom edges and full at mid-height, where y equal to GGF.nh/2 gives sin 90
			// degrees, which is 1.
			var y = tetx.Length*8+(i*30 + off);
			// Width is estimated as the character count times textS, and the line is centred on
			// it.
			textWidth = tetx[i].Length * textS;
			GUI.color = new Color(1,1,1,Mathf.Sin(y / GGF.nh *  180 * Mathf.Deg2Rad));
			
			GUI.Label(new Rect(GGF.nw / 2 - textWidth/2, y,textWidth,30),tetx[i],style);
			
			GUI.color = new Color(1, 1, 1, 1);
		}
	}
	public virtual void Main(){	}
}
