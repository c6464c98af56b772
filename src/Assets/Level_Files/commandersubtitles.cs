/*
 * Plays timed subtitles from a text asset whose lines are "seconds~text". Start splits the file
 * into pairs. While Active, Update counts whole seconds and shows each line's text once the
 * counter equals its time. OnGUI draws that text centered near the bottom over a one-pixel-offset
 * shadow. JumpCut seeks forward, and Stop pauses both counting and drawing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class commandersubtitles : MonoBehaviour
{

    public int secs;
    public float timer;

    public TextAsset dataFile;
    public String subtitle = String.Empty;
    public int CurrentCount;
    public int TotalCount;

    public IList dataPairs = new List<string[]>();
    public bool Active;
    public IList innerArray;
    public int textWidth;

    public GUIStyle style;
    public GUIStyle style2;

    public void JumpCut(int startTime)
    {
        secs = startTime;
        innerArray = null;
        innerArray = (IList)dataPairs[CurrentCount];
        // Moves forward only from the current entry, stopping at the last one, past every entry
        // whose time is below startTime. With times 5, 10 and 15, startTime 12 and entry 0, it
        // stops at entry 2, which then shows at second 15. int.Parse throws on a non-numeric time.
        while (CurrentCount < TotalCount - 1 && int.Parse(innerArray[0].ToString()) < secs)
        {
            CurrentCount++;
            innerArray = (IList)dataPairs[CurrentCount];
        }
        Active = true;
    }

    public void Stop()
    {
        Active = false;
    }

	public void Start () {
        char separator = '\n';
        char separator2 = '~';
        string[] lines = dataFile.text.Split(separator);
        IList words = new List<string[]>();
        List<string[]> tempList = new List<string[]>();
        foreach (string strline in lines)
        {
			       TotalCount++;
            words = strline.Split(separator2);
            tempList.Add(words as string[]);
        }
        dataPairs = tempList.ToArray();
        CurrentCount = 0;
	}

    public void CountUp()
    {
        timer = timer + Time.deltaTime;
        // The timer is reset to 0 rather than reduced by 1, so the fraction past a full second is
        // dropped and each counted second lasts at least one real second.
        if ((timer >= 1))
        {
            secs++;
            timer = 0;
        }
    }

    public void Update()
    {
        if(Active)
        {
            CountUp();
		    if (CurrentCount < TotalCount)
    {
			innerArray = null;
			innerArray = (IList)dataPairs[CurrentCount];
			// The comparison is on strings, so the time must be written exactly as the integer
			// prints: "7" matches, "07" never does.
			if (secs.ToString() == innerArray[0].ToString())
			{
				CurrentCount++;
				subtitle = String.Empty;
				subtitle = innerArray[1].ToString();
				textWidth = subtitle.Length * 5;
			}
		}
        }
	}

    public void OnGUI()
    {
        var scaleX = Screen.width / GGF.nw;
        var scaleY = Screen.height / GGF.nh;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));

        if (GGF.showSubtitles == 1 && Active)
        {
            // The shadow copy is drawn first, one unit right and down, so the main style is drawn
            // over it.
            GUI.Label(new Rect((GGF.nw / 2 - textWidth / 2) + 1, GGF.nh - 99, textWidth, 40), subtitle, style2);
            GUI.Label(new Rect(GGF.nw / 2 - textWidth / 2, GGF.nh - 100, textWidth, 50), subtitle, style);
        }
    }
}
