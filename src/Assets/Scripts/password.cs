/*
 * Draws a password text field and a button, both scaled to the screen. Pressing the button loads
 * the "intro" level only when the field text exactly equals a fixed string.
 */
using UnityEngine;

[System.Serializable]
public class password : MonoBehaviour 
{
	public Texture ib;
	public GUIStyle TetherStyle;
	public GUIStyle style;
	public string stringToEdit = "Enter Password"; 
	public virtual void Start () 
	{
	}
	
	public virtual void Update () 
	{
	}
	public virtual void OnGUI () 
	{
		float ratioWidth = Screen.width / GGF.nw;
		float ratioHeight = Screen.height / GGF.nh;
		
		GUI.matrix = Matrix4x4.TRS(
			new Vector3(0, 0, 0), 
			Quaternion.identity, 
			new Vector3(ratioWidth, ratioHeight, 1));
		
			// The field holds at most 25 characters and starts with a prompt that the user has to
			// replace.
			stringToEdit = GUI.TextField (new Rect (10, 10, 200, 20), stringToEdit, 25, style); 
			if (GUI.Button(new Rect(27,90,150,48),ib,TetherStyle))
			{
				Debug.Log("Play Button Pressed");
				if(stringToEdit == "PASSWORD_PLACEHOLDER")
				Application.LoadLevel("intro");
			}
	}
}
