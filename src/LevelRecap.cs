/*
 * Runs the recap screen between missions: it fades in from black, shows its buttons after one
 * second, then either continues to GGF.NextMission through an AdMob interstitial or plays a video
 * ad that sets unlimited ammo or the relic flag. The integer pass decides what OnGUI draws, and
 * Fade coroutines move falpha, the alpha of the black overlay drawn over the buttons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelRecap : MonoBehaviour 
{
	
	public Texture littleblue;
	public Texture ib;
	public Texture blackOverlay;
	public Texture background;
	public Texture NA;
	public bool move = false;
	public int currentStep = 1;
	
	public string[] message;
	
	public AudioClip menuClick;

	public int textWidth;
	public float fontSize = 6;

	private float alpha = 1.0f;
	private bool fading = false;

	public float[] averagefps;
	public int pass;
	public string quality = "Low";
	public float fpsfloat;
	public bool Pass = true;

	public string[] ResultText;
	public string chapter;
	public string nextMission;

	private bool ffading = false;
	private float falpha = 1.0f;
	
	//set skin style for separate components

	public GUIStyle TetherStyle;
	public GUIStyle style;
	public bool isActive;
	
	public int showthis;

	public Texture[] InternalAds;

	/// <summary>
	/// Moves falpha toward 1 (to black) when fin is true, else toward 0, over fadeTime seconds; at
	/// 1.5 seconds and 60 frames a second that is about 90 frames. A running fade makes new calls
	/// return at once, and hold leaves ffading set so later fades are refused.
	/// </summary>
	public IEnumerator Fade (float fadeTime , bool fin , bool hold )
	{
		if (ffading) yield break;
		ffading = true;
		float t = 0.0f;
		while ( t < 1.0f ) {
			t += Time.deltaTime * (1.0f/fadeTime);
			falpha = Mathf.Clamp01( fin ? t : 1-t );
			yield return null;
		}
		if (!hold) ffading = false;

	}
	
	
	public void Awake () 
	{
		AdmobAd.Instance().LoadInterstitialAd(true);	
	}
	
	public void Start () 
	{
		
		
		// Integer Random.Range excludes its upper bound, so the index lies in 0 to Length-1.
		showthis = (Random.Range(0, InternalAds.Length));
		
		GGF.UnlimitedAmmo = false;
		GGF.gamePaused = false;
		Time.timeScale = 1;
		chapter = GGF.Chapter.ToString();
		// pass 2 hides the buttons until AddIn sets pass to 0 one second later, while the fade
		// from black is still running.
		pass = 2;
		
		StartCoroutine(Fade(1.5f,false,false));
		isActive = true;
		
		nextMission = GGF.NextMission;
		
		
		
		StartCoroutine(AddIn());
		
	}
	
	public IEnumerator AddIn () 
	{
		yield return new WaitForSeconds(1);
		pass = 0;
	}

	public void Countdown()
	{
		if (!isActive)
			CancelInvoke("Countdown");
	}

	public void ExitToVideoAd (string type) 
	{
		// Clearing ffading lets this fade to black start even though an earlier fade may still
		// hold the flag.
		ffading = false;
			DisplayAds();
		
			StartCoroutine(Fade(1.5f,true,true));

		if (type == "ammo")
			GGF.UnlimitedAmmo = true;
		else
			GGF.RelicArmed = true;


	}

	public void DisplayAds()
	{
		// If the video ad shows, the next mission loads at once; otherwise pass 5 shows an
		// internal ad for three seconds before loading.
		bool flag = UnityAdsHelper.ShowAd();
			if (flag)
				{
					Application.LoadLevel(nextMission);	
				}
				else
				{
						StartCoroutine(ShowInternalAd());
				}
	}
	
	public IEnumerator ExitToAd () 
	{
		ffading = false;
		StartCoroutine(Fade(1.5f,true,true));
		// 1.6 seconds lets the 1.5-second fade reach full black before the interstitial and scene
		// load.
		yield return new WaitForSeconds(1.6f);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel(nextMission);	
		
	}
	
	public IEnumerator ShowInternalAd () 
	{
		pass = 5;
		yield return new WaitForSeconds((float)3);
		Application.LoadLevel(nextMission);	
	}
	
	public void Update () 
	{
	}
					
	public void OnGUI () 
	{
	
		// Rectangles below use a GGF.nw by GGF.nh virtual screen; this matrix scales them to the
		// real screen size.
		float x = Screen.width / GGF.nw;
		float y = Screen.height / GGF.nh;
		
	    GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (x, y, 1)); 
	
		GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), background, ScaleMode.StretchToFill, true);
		
		GUI.Label(new Rect(GGF.nw - 140, 9, 400, 64), "Chapter " + chapter, TetherStyle);
	
		GUI.Label(new Rect(GGF.nw - 360, 227, 400, 64), "Unlock a special item for next chapter by watching a video ad.", style);

		GUI.Label(new Rect(GGF.nw - 240, GGF.nh - 50, 400, 64), "CONTINUE GAME", TetherStyle);
		
		if (pass == 0)
		{
			if (GUI.Button(new Rect(GGF.nw - 289, GGF.nh - 120, 256, 180), ib, TetherStyle)) 
			{
				Debug.Log("Continue Game");
				
				GetComponent<AudioSource>().PlayOneShot(menuClick);
				// pass 1 removes every button on later frames, so only one choice is acted on.
				pass = 1;
				StartCoroutine(ExitToAd());

			}
			
			// Missions in this list show the NA image instead of the relic button.
			if (nextMission == "stage-07-cutscene-04" || nextMission == "Stage-07a-cutscene-002" || nextMission == "Stage-02-cutscene-002" || nextMission == "stage-07a" || nextMission == "stage-07b" ||  nextMission == "Stage-04d" || nextMission == "Stage-08a" || nextMission == "Stage-08b" || nextMission == "Stage-08-cutscene-001" || nextMission == "Stage-07a-cutscene-001" || nextMission == "stage-02A"  || nextMission == "Stage-02-cutscene-001" || nextMission == "stage-01b-ligthmapped" || nextMission == "Stage-05a" || nextMission == "stage-08-cutscene-010" || nextMission == "Stage-08-commander-battle" || nextMission == "tether-ending")
			GUI.DrawTexture(new Rect(GGF.nw - 122, 95, 64, 64), NA, ScaleMode.StretchToFill, true);
			else if (GUI.Button(new Rect(GGF.nw - 149, 80, 128, 128), ib, TetherStyle)) 
			{
				Debug.Log("Watch Ad for Relic Game");
				
				GetComponent<AudioSource>().PlayOneShot(menuClick);
				pass = 1;
				ExitToVideoAd("relic");	

			}
			// This ammo list lacks some relic-list missions, such as Stage-08a, so those allow
			// ammo but not the relic.
			if (nextMission == "stage-07-cutscene-04" || nextMission == "stage-08-cutscene-010" || nextMission == "Stage-07a-cutscene-001" || nextMission == "Stage-02-cutscene-002" || nextMission == "stage-07a" || nextMission == "Stage-04d" || nextMission == "Stage-08-cutscene-001" || nextMission == "Stage-02-cutscene-001" || nextMission == "stage-07b" || nextMission == "stage-02A" || nextMission == "stage-01b-ligthmapped" || nextMission == "Stage-08-commander-battle" || nextMission == "tether-ending")
			GUI.DrawTexture(new Rect(GGF.nw - 290, 95, 64, 64), NA, ScaleMode.StretchToFill, true);
			else if (GUI.Button(new Rect(GGF.nw - 320, 80, 128, 128), ib, TetherStyle)) 
			{
				Debug.Log("Watch Ad for Unlimited MG ammo");
				
				GetComponent<AudioSource>().PlayOneShot(menuClick);
				pass = 1;
				ExitToVideoAd("ammo");	
				
			}
		}
		
		// Drawn after the buttons so the fade covers them; alpha is restored to 1 for later draws.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, falpha);
		GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), blackOverlay, ScaleMode.StretchToFill, true);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
		
		
		// Drawn last so the internal ad lies over the black overlay.
		if (pass == 5) GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), InternalAds[showthis], ScaleMode.StretchToFill, true);

	}
}
