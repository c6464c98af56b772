/*
 * Runs a power countdown that is shown on screen as a percentage, then ends the stage. Update
 * lowers csecs by one every two seconds, so 100 reaches zero after 200 seconds. At zero, it sets
 * GGF.GoodEnding to 0, fades the main camera out and loads loadLevel one second later.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class probepower : MonoBehaviour
{
	public int secs;

	public float timer;

	public int CountDown;

	public GameObject MainCam;

	public string loadLevel;

	int restSeconds;

	int roundedRestSeconds;

	int displaySeconds;

	int displayMinutes;

	public string text;

	public int csecs;

	public GUIStyle tistyle;

	public GUIStyle tistyle2;

	public probepower()
	{
		CountDown = 5;
		loadLevel = "Stage-07a-cutscene-002";
		csecs = 100;
	}

	public virtual void Start()
	{
		MainCam = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		if (!(timer < 2f))
		{
			secs++;
			csecs--;
			timer = 0;
		}
		text = RuntimeServices.op_Addition(csecs, "%");
		if (csecs == 0)
		{
			GGF.GoodEnding = 0;
			StartCoroutine(Exit());
			// Setting -1 keeps the zero check from starting Exit again on later frames.
			csecs = -1;
		}
	}

	public virtual IEnumerator Exit()
	{
		((CameraFader)MainCam.GetComponent(typeof(CameraFader))).FadeOut();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(loadLevel);
	}

	public virtual void Update()
	{
		CountUp();
	}

	public virtual void OnGUI()
	{
		float scaleX = Screen.width / GGF.nw;
		float scaleY = Screen.height / GGF.nh;
		// Scales the GUI so that positions written for a GGF.nw by GGF.nh layout fit the actual
		// screen.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		GUI.Label(new Rect(GGF.nw / 2 - 150, 20f, 100f, 50f), "Power", tistyle);
		// The same text is drawn twice: first with tistyle2, two units to the right, then with
		// tistyle over it.
		GUI.Label(new Rect(GGF.nw / 2 + 2, 20f, 100f, 50f), text, tistyle2);
		GUI.Label(new Rect(GGF.nw / 2, 20f, 100f, 50f), text, tistyle);
	}
}
