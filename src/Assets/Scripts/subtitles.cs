/*
 * Shows timed subtitles from a text asset. Start splits the asset into lines and splits each line
 * at "~" into a seconds field and a text field. Once go is set, either immediately or later by
 * Trigger when WaitForCutSync is on, Update counts whole seconds. It moves to the next entry when
 * secs matches that entry's first field as text. OnGUI draws the current line over a strip along
 * the bottom when GGF.showSubtitles is 1.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class subtitles : MonoBehaviour 
{
	public int secs = 0;
	public float timer = 0;
	public TextAsset dataFile;
	public string subtitle = string.Empty;
	public int CurrentCount = 0;
	public int TotalCount = 0;
	public Array dataPairs = new Array();
	public Texture2D MyTexture;
	public bool WaitForCutSync = false;
	public bool go = false;
	public Array innerArray;
	public int textWidth;
	public GUIStyle style;
	public GUIStyle style2;
	
	public virtual void Start()
	{
		char nl = "\n"[0];
		char split = ("~")[0];
		// Every line counts toward TotalCount, including an empty trailing one.
		string[] lines = dataFile.text.Split(nl);
		Array items = new Array();
		var StuffArray = new System.Collections.ArrayList();
		if(!WaitForCutSync)
			go = true;
		
		foreach(string thing in lines)
		{
			TotalCount++;
			items = (Array)thing.Split(split);
			StuffArray.Add(items);
		}
		dataPairs = (Array)StuffArray.ToArray();
		CurrentCount = 0;
	}
	
	public virtual void Trigger()
	{
		go = true;
	}
	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		// Resetting to 0 instead of subtracting 1 drops each second's overshoot, so secs runs
		// slightly behind real time.
		if(timer >= 1)
		{
			secs++;
			timer = 0;
		}
	}
	
	public virtual void Update()
	{
		if(go)
		{
			CountUp();
			if(CurrentCount < TotalCount)
			{
				innerArray = null;
				innerArray = (Array)dataPairs[CurrentCount];
				Debug.Log("Current Count"+CurrentCount.ToString());
				Debug.Log("innerArray"+innerArray[0].ToString());
				// This is an exact string match: "5" matches secs 5, but "05" never does. Entries
				// are consumed in order only, so their times must increase down the file.
				if(secs.ToString() == innerArray[0].ToString())
				{
						CurrentCount++;
						subtitle = string.Empty;
						subtitle = innerArray[1].ToString();
  					// Width is estimated at 5 units per character, so 40 characters gives 200. It
  					// is used to centre the label.
  					textWidth = subtitle.Length * 5;
			  }
			}
		}
	}
	public virtual void OnGUI()
	{
		if(go)
		{
			float ratioWidth = Screen.width / GGF.nw;
			float ratioHeight = Screen.height / GGF.nh;
			
			GUI.matrix = Matrix4x4.TRS(
			new Vector3(0, 0, 0), 
			Quaternion.identity, 
			new Vector3(ratioWidth, ratioHeight, 1));
		
			
		if(GGF.showSubtitles==1)
	{		GUI.DrawTexture(new Rect(0, GGF.nh - 32, GGF.nw, 36), MyTexture);
	    // Drawn with style2 one unit right and one unit up from the main label as a backing layer,
	    // before the main text in style.
	    GUI.Label(new Rect(GGF.nw / 2 - textWidth / 2+1, GGF.nh - 30, textWidth, 40), subtitle.ToString(), style2);
		  GUI.Label(new Rect(GGF.nw / 2 - textWidth / 2, GGF.nh - 29, textWidth, 50), subtitle.ToString(), style);
		}
		}
	}
}
