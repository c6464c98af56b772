/*
 * Runs the game's pause, options, share, stats, death, quit, new-game and chapter-select screens
 * with Unity's immediate-mode GUI, and puts the player back at a checkpoint. The static
 * currentMenu decides which screen OnGUI draws each frame, but only while GGF.gamePaused is true.
 * Buttons move between screens by assigning currentMenu, and Start sets its first value from
 * StartOn and SetMenu. The settings methods flip values on GGF and move the x positions that mark
 * the current choice on the options screen. The continue button on the death screen runs
 * resetToCP, which picks a reset path from the name of obj and then restores the player's state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	/// <summary>
	/// When true, Start reads the saved "Mission" preference and calls GGF.pauseGame, so the scene
	/// opens on a menu. When false, Start clears GGF.gamePaused and selects screen 10.
	/// </summary>
	public bool 		StartOn;
	public string 		LevelName;
	public string 		nextMission;
	public bool			setChapter;
	public int			chapter;
	/// <summary>
	/// When SetMenu is true, Start overwrites currentMenu with SetTo after the StartOn branch, so
	/// SetTo takes priority over both defaults.
	/// </summary>
	public bool			SetMenu;
	public int			SetTo;
	[System.NonSerialized]
	public static int	currentMenu = 10;
	/// <summary>
	/// Read only in resetToCP, where it sends a "StopDolly" reset down the boss-fight path.
	/// </summary>
	public bool			finalBossBattle;
	public Texture 		background;
	public Texture 		skullOverlay;
	public Texture 		mainPlay;
	public Texture 		mainSS1;
	public Texture 		mainSS2;
	public Texture 		mainSS3;
	public Texture 		mainStats;
	public Texture 		mainOptions;
	public Texture 		mainShare;	
	public Texture 		mainQuit;
	public Texture 		mainPaused;
	public Texture 		littleblue;
	public string[] 	MenuText;
	public Texture 		ib;
	public bool 		move;
	public GameObject 	thePlayer;
	public AudioClip 	menuClick;
	/// <summary>
	/// Pixel width of the death message label, worked out in Update at 16 per character. OnGUI uses
	/// it to centre the label on screen 4.
	/// </summary>
	public int			textWidth;
	/// <summary>
	/// Written by Fade and kept between 0 and 1 by Mathf.Clamp01.
	/// </summary>
	private float 		alpha = 1.0f;
	/// <summary>
	/// Set while a Fade coroutine is running, so a second call that starts during a fade returns at
	/// once.
	/// </summary>
	private bool 		fading = false;
	/// <summary>
	/// Chooses what the continue button on screen 1 does. True goes back to screen 10. False loads
	/// the scene named by GGF.Mission.
	/// </summary>
	public bool 		returnToGame = true;
	public bool 		cheatsUnlocked;
	/// <summary>
	/// resetToCP compares this object's GameObject name with "Dolly", "StopDolly" and "Main Camera"
	/// to choose which path component to send to the checkpoint.
	/// </summary>
	public Transform 	obj;
	public Transform 	cam;
	public bool 		ElevatorScene;
	/// <summary>
	/// When set, resetToCP reloads the current scene. CraneOff clears it.
	/// </summary>
	public bool			Crane;
	public GUIStyle 	TetherStyle;
	public GUIStyle 	style;
	/// <summary>
	/// ax, bx and cx are the x positions of the littleblue marker on the sfx, mouse-mode and
	/// subtitle rows of the options screen. 547 is the first column, 628 the second and 705 the
	/// third.
	/// </summary>
	public int 			ax = 547;
	public int 			cx = 547;
	public int 			dx = 547;
	public int 			bx = 547;
	/// <summary>
	/// Offset from the right edge of the virtual screen for the stats labels. With nw 1024 and
	/// xshare 230, the labels start at x 794.
	/// </summary>
	public int 			xshare = 230;

	/// <summary>
	/// Moves alpha over fadeTime seconds: from 0 up to 1 when fin is true, or from 1 down to 0 when
	/// it is false. It yields once per frame.
	/// </summary>
	public IEnumerator Fade(float fadeTime, bool fin) {
		//Cross fade is in progress just exit
		if (fading) {
			yield break;
		}
		fading = true;
		float t = 0.0f;
		while( t < 1.0f ) {
			// Each frame adds its share of the total time. With fadeTime 2 and about 0.02 s per
			// frame, t reaches 1 after about 100 frames. With fadeTime 0 the step is infinite, the
			// loop runs once, and alpha lands on its end value.
			t += Time.deltaTime / fadeTime;
			alpha = Mathf.Clamp01( fin ? (t) : (1-t) );	
			yield return null;
		}   
		fading = false;
	}

	/// <summary>
	/// Copies this scene's settings into GGF and chooses the first screen. GGF.Mission is first set
	/// to the loaded scene and then replaced by the saved preference when StartOn is set.
	/// </summary>
	void Start () {
		// Set Default chapter before game begins
		if(setChapter){
			GGF.Chapter = chapter;
		}
		// Cached here so resetToCP can later call playerHitBox.Invulnerable on it.
		thePlayer = GameObject.FindGameObjectWithTag("Player") ;
		LevelName = Application.loadedLevelName;	
		GGF.NextMission = nextMission;
		GGF.Mission = LevelName;
		//StartOn==true for splash screen, main menu, & stage complete
		if (StartOn) {
			GGF.Mission = PlayerPrefs.GetString("Mission");				
			GGF.pauseGame ();
	
		} else {
			GGF.gamePaused = false;
			currentMenu = 10;
		}
		if (SetMenu){
			currentMenu = SetTo;

		}
		if(GGF.Cheats == 1){
			cheatsUnlocked = true;
		}
	}
	
	/// <summary>
	/// Escape saves preferences before calling GGF.pauseGame, so settings are written whenever the
	/// player opens or leaves the menu this way.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown ("escape")) {
			GGF.savePreferences();
			GGF.pauseGame ();
		}
		if (!GGF.PlayerAlive){
			// Recomputed every frame while the player is dead, so a changed message is measured
			// again. For "You've Been Killed", 18 characters give 288, and screen 4 centres it at
			// nw/2 - 144.
			textWidth = GGF.DeathMessage.Length *16;
		}
	}

	/// <summary>
	/// Sends the object named by obj back to GGF.CheckPoint, then restores six life points, clears
	/// the dying flags, selects screen 1, calls GGF.pauseGame and makes the player briefly
	/// invulnerable. The name checks are independent ifs, so each matching branch runs.
	/// </summary>
	public virtual void resetToCP() {
		// the object reset is in the default position
		if(obj.gameObject.name == "Dolly"){
			obj.gameObject.GetComponent<moveCarJavascript>().SetWayPoint(GGF.CheckPoint);
			cam.gameObject.GetComponent<DollyCam>().ResetPosition();
		}
		//if we are going to the elivator we need to slow the camera back down
		if(obj.gameObject.name == "StopDolly"){
			if(finalBossBattle){
				//if we are just getting started reload the map to fix the lighting effect
				if(cam.gameObject.GetComponent<CommanderElevatorAI>().currentTime()==0){
					Application.LoadLevel("stage-08-commander-battle");
				}
				//move the player back to the start
				obj.gameObject.GetComponent<StopAndPopPath>().SetWayPoint(GGF.CheckPoint);
			
			}else{
			GGF.DeathMessage = "You've Been Killed";
			//move the player back into position
			obj.gameObject.GetComponent<StopAndPopPath>().SetWayPoint(GGF.CheckPoint);
			//Make any held buttons let go 
			cam.gameObject.GetComponent<StopAndPopCam>().ResetButtons();
			//bring the camera back to normal speed
			cam.gameObject.GetComponent<DollyPopCam>().ResetPosition();
			}
		}
		// This branch expects obj to carry moveCarJavascript, the same as the "Dolly" branch, but
		// it does not reset any camera.
		if(obj.gameObject.name == "Main Camera"){
			obj.gameObject.GetComponent<moveCarJavascript>().SetWayPoint(GGF.CheckPoint);			
		}
		//stop ledge crash
		if(Crane){
			Application.LoadLevel(Application.loadedLevel);
		}
		// These shared resets run on every path, whichever object matched above.
		GGF.lifePoints = 6;
		GGF.dying = false;
		GGF.PlayerAlive = true;
		// Screen 1 is chosen before GGF.pauseGame is called, so whatever screen that call shows is
		// already set.
		currentMenu = 1;
		GGF.pauseGame ();		
		// Needs thePlayer from Start. If no object was tagged "Player", this line cannot reach a
		// playerHitBox.
		thePlayer.GetComponent<playerHitBox>().Invulnerable();
		Debug.Log ("Reset CP Complete");
	}

	/// <summary>
	/// Clears Crane so later checkpoint resets stop reloading the whole scene.
	/// </summary>
	public virtual void CraneOff() {		
		Crane = false;		
	}

	/// <summary>
	/// Switches GGF.showSubtitles between 1 and 0. Any value other than 1 counts as off and becomes
	/// 1. The marker moves to x 628 for off and 547 for on.
	/// </summary>
	public virtual void SetSubtitles () {
		if(GGF.showSubtitles == 1){
			cx = 628;
			GGF.showSubtitles = 0;
			Debug.Log ("Subtitles Off");
		}
		else{
			cx = 547;
			GGF.showSubtitles = 1;
			Debug.Log ("Subtitles on");
		}
	}

	/// <summary>
	/// Switches GGF.vibration the same way as subtitles and moves dx, but the options screen draws
	/// no marker at dx.
	/// </summary>
	public virtual void SetVibe (){
		if(GGF.vibration == 1){
			Debug.Log ("vib off");
			dx = 628;
			GGF.vibration = 0;
		}
		else{
			Debug.Log ("vib on");	
			dx = 547;
			GGF.vibration = 1;
		}
	}

	/// <summary>
	/// Cycles GGF.MouseMode 0 → 1 → 2 → 0 and moves the marker to x 628, 705 and then 547. Any
	/// value outside 0 to 1 falls into the else branch and resets to 0.
	/// </summary>
	public virtual void SetMouseMode () {
		if(GGF.MouseMode == 0){
			GGF.MouseMode = 1;
			bx = 628;
	
		}
		else if(GGF.MouseMode == 1){
			GGF.MouseMode = 2;
			bx = 705;
		}
		else{
			GGF.MouseMode = 0;
			bx = 547;
		}
		// Saved straight away, so the mode is kept even if GGF.savePreferences never runs.
		PlayerPrefs.SetInt ("MouseMode", GGF.MouseMode);

	}

	/// <summary>
	/// Switches GGF.playSfx between 1 and 0, moves the sfx marker, and saves the result under
	/// "GameSFX". Any value other than 1 counts as off and turns sound on.
	/// </summary>
	public virtual void SetSfx() {
		if (GGF.playSfx == 1) {
			ax = 628;
			GGF.playSfx = 0;
			// AudioListener.pause silences every AudioSource in the scene, not only sound effects.
			AudioListener.pause = true;
			Debug.Log ("Sfx Off");

		} 
		else {
			ax = 547;
			AudioListener.pause = false;
			GGF.playSfx = 1;
			Debug.Log ("Sfx On");
		}
		PlayerPrefs.SetInt ("GameSFX", GGF.playSfx);
	}

	/// <summary>
	/// Unity may call OnGUI several times a frame. Each call draws the selected screen again, and
	/// GUI.Button returns true only during the call that handles the click. Nothing is drawn unless
	/// GGF.gamePaused is set.
	/// </summary>
	void OnGUI () {	

		//iPad Resize
		float resRatio = Screen.width / GGF.nw;
		float resRatioH = Screen.height / GGF.nh;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (resRatio, resRatioH, 1.0f));

		if(GGF.gamePaused){
			// The shared background is drawn first, and each screen's full-size texture is drawn
			// over it. The buttons have no text: each one is the ib texture placed at a fixed
			// rectangle on top of that art.
			GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), background, ScaleMode.StretchToFill,  true, 0);
			if(currentMenu == 1 ){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainPlay, ScaleMode.StretchToFill,  true, 0);
				// Screens 1, 2, 3 and 6 repeat this column of four buttons at x 27: stay on screen
				// 1, go to options (2), share (3), or quit confirmation (5).
				if (GUI.Button(new Rect(27,90,150,50), ib, TetherStyle)) {
					Debug.Log ("Play Button Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 1;
				}
				if (GUI.Button(new Rect(27,166,150,50), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 2;
					Debug.Log ("Options Button Pressed");
				}
				if (GUI.Button(new Rect(27,252,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 3;
					Debug.Log ("Share Button Pressed");
				}
				if (GUI.Button(new Rect(27,335,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Debug.Log ("Quit Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 5;
					Debug.Log ("Remove Ads Button Pressed");
				} 
				// returnToGame picks between going back to the pause screen and loading the scene
				// in GGF.Mission. Both paths call GGF.pauseGame first.
				if (GUI.Button(new Rect(320,88,200,50), ib, TetherStyle)) {
					if(returnToGame) {
						currentMenu = 10;
						GGF.pauseGame();
					}else{
						GetComponent<AudioSource>().PlayOneShot(menuClick);
						GGF.pauseGame();
						Application.LoadLevel(GGF.Mission);
					}
					Debug.Log ("Continue Game Pressed");

				}
				// Opens the stats screen (6).
				if (GUI.Button(new Rect(321, 158, 400, 50), ib, TetherStyle)) {
					currentMenu = 6;
				}
				// Opens the new-game confirmation (19).
				if (GUI.Button(new Rect(321, 241, 400, 50), ib, TetherStyle)) {
					currentMenu = 19;
				}	
				// GUI.Button is evaluated first, so the button is drawn and clickable every time.
				// Only the screen change depends on cheatsUnlocked.
				if (GUI.Button(new Rect(321, 322, 400, 50), ib, TetherStyle) && cheatsUnlocked) {				
					currentMenu = 7;
				}
			}
			
			else if(currentMenu == 2 ){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainOptions, ScaleMode.StretchToFill,  true, 0); 
				if (GUI.Button(new Rect(27,90,150,48), ib, TetherStyle)) {
					Debug.Log ("Play Button Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 1;
				}
				if (GUI.Button(new Rect(27,166,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 2;
					Debug.Log ("Options Button Pressed");
				}
				if (GUI.Button(new Rect(27,252,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 3;
					Debug.Log ("Share Button Pressed");
				}
				if (GUI.Button(new Rect(27,335,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Debug.Log ("Quit Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 5;
					Debug.Log ("Qutio Button Pressed");
				} 
				// The markers use the same y values as the toggle buttons below, so each one sits
				// beside its own row: sfx at 78, mouse mode at 241, subtitles at 322.
				GUI.DrawTexture(new Rect(ax, 78, 64, 64), littleblue, ScaleMode.ScaleToFit,  true, 0);
				GUI.DrawTexture(new Rect(bx, 241, 64, 64), littleblue, ScaleMode.ScaleToFit,  true, 0);
				GUI.DrawTexture(new Rect(cx, 322, 64, 64), littleblue, ScaleMode.ScaleToFit,  true, 0);
			// Clicking calls the matching setter, which moves the marker. The new position is
			// drawn on the next OnGUI pass.
			if (GUI.Button(new Rect(321, 241, 400, 44), ib, TetherStyle)) {
					SetMouseMode();
				}
				if (GUI.Button(new Rect(321, 78, 400, 44), ib, TetherStyle)) {
					SetSfx();
				}
				if (GUI.Button(new Rect(321, 322, 400, 44), ib, TetherStyle)) {
					SetSubtitles();
				}
			}
			
			else if(currentMenu == 3 ){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainShare, ScaleMode.StretchToFill,  true, 0);
				if (GUI.Button(new Rect(27,90,150,48), ib, TetherStyle)) {
					Debug.Log ("Play Button Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 1;
				}
				if (GUI.Button(new Rect(27,166,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 2;
					Debug.Log ("Options Button Pressed");
				}
				if (GUI.Button(new Rect(27,252,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 3;
					Debug.Log ("Share Button Pressed");
				}
				if (GUI.Button(new Rect(27,335,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Debug.Log ("Quit Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 5;
					Debug.Log ("Qutio Button Pressed");
				} 
				// Each button on the share screen plays the click sound and opens an external web
				// page with Application.OpenURL. The game stays on screen 3.
				if (GUI.Button(new Rect(320,90,200,48), ib, TetherStyle)) {
						Debug.Log ("Twitter Pressed");
						GetComponent<AudioSource>().PlayOneShot(menuClick);					
						Application.OpenURL("http://www.twitter.com/ExampleStudio");
					}
				if (GUI.Button(new Rect(320, 172, 200, 48), ib, TetherStyle)) {
					Debug.Log ("Facebook Button Pressed");		
					GetComponent<AudioSource>().PlayOneShot(menuClick);				
				}
				if (GUI.Button(new Rect(320, 255, 200, 48), ib, TetherStyle)) {
					Debug.Log ("Dev Blog pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Application.OpenURL("http://www.studio.example/devblog/");
				}
				if (GUI.Button(new Rect(320, 338, 200, 48), ib, TetherStyle)) {
					Debug.Log ("Report Bugs Button Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Application.OpenURL("http://www.studio.example/support.php");		
				}
				if (GUI.Button(new Rect(577, 90, 200, 48), ib, TetherStyle)) {
						Debug.Log ("TYoutune Pressed");
						GetComponent<AudioSource>().PlayOneShot(menuClick);
						Application.OpenURL("https://www.youtube.com/user/examplestudio");
					}
				if (GUI.Button(new Rect(577, 170, 200, 48), ib, TetherStyle)) {
					Debug.Log ("Mailing List Button Pressed");		
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Application.OpenURL("http://www.studio.example/mailinglist.php");
				}
				if (GUI.Button(new Rect(577, 250, 200, 48), ib, TetherStyle)) {
					Debug.Log ("Rate Button Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tether3d");	
				}	
			}
			else if(currentMenu == 4){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), skullOverlay, ScaleMode.StretchToFill,  true, 0);				
				// Centred using the textWidth that Update computes from the message length.
				GUI.Label(new Rect(GGF.nw/2-textWidth/2,GGF.nh/2-40,textWidth,50), GGF.DeathMessage , style);
				if (GUI.Button(new Rect(15,375,256,128), ib, TetherStyle)) {
					Debug.Log ("Quit Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					// Stores the current scene as GGF.Mission before going to the main menu, so
					// that scene can be loaded again from GGF.Mission.
					GGF.Mission = Application.loadedLevelName;
					Application.LoadLevel("main-menu");
				}
				if (GUI.Button(new Rect(GGF.nw-289,375,256,128), ib, TetherStyle)) {
					Debug.Log ("Continue Game from death Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 1;
					// resetToCP sets currentMenu to 1 again and calls GGF.pauseGame itself.
					resetToCP();

				}	
			}
			else if(currentMenu == 5){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainQuit, ScaleMode.StretchToFill,  true, 0);
				if (GUI.Button(new Rect(15,375,256,128), ib, TetherStyle)) {
					Debug.Log ("No Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 1;
				}
				// Preferences are saved before Application.Quit, which has no effect in the
				// editor.
				if (GUI.Button(new Rect(GGF.nw-248,375,256,128), ib, TetherStyle)) {
					GGF.savePreferences();
					Application.Quit();

				}
			}
			else if(currentMenu == 6){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainStats, ScaleMode.StretchToFill,  true, 0);
				// The stats values come straight from GGF and are drawn as they are. A GoodEnding
				// of 0 shows "Bad Ending", and any other value shows "Good Ending".
				GUI.Label(new Rect(GGF.nw-xshare,150,270,25), GGF.TotalTime , TetherStyle);
				if(GGF.GoodEnding == 0)
					GUI.Label(new Rect(GGF.nw-xshare,189,200,25), "Bad Ending" , TetherStyle);
				else
					GUI.Label(new Rect(GGF.nw-xshare,189,200,25), "Good Ending" , TetherStyle);
				GUI.Label(new Rect(GGF.nw-xshare,267,200,23), GGF.TotalDeaths.ToString() , TetherStyle);
				GUI.Label(new Rect(GGF.nw-xshare,308,200,23), GGF.TotalKills.ToString() , TetherStyle);
				GUI.Label(new Rect(GGF.nw-xshare,348,200,23), GGF.HeadShots.ToString() , TetherStyle);
				if (GUI.Button(new Rect(27,90,150,48), ib, TetherStyle)) {
					Debug.Log ("Play Button Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 1;
				}
				if (GUI.Button(new Rect(27,166,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 2;
					Debug.Log ("Options Button Pressed");
				}
				if (GUI.Button(new Rect(27,252,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 3;
					Debug.Log ("Share Button Pressed");
				}
				if (GUI.Button(new Rect(27,335,150,48), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					Debug.Log ("Quit Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 5;
					Debug.Log ("Qutio Button Pressed");
				} 

			}
			else if(currentMenu == 7) {
				// Screens 7, 8 and 9 are pages of a chapter-select grid. Most buttons unpause,
				// mark the player alive, reset Time.timeScale to 1 and load one scene by name.
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainSS1, ScaleMode.StretchToFill,  true, 0);
				if (GUI.Button(new Rect(23,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					// Time.timeScale is global and survives a scene load, so it is restored before
					// loading to make sure the new scene does not start frozen.
					Time.timeScale = 1;
					Application.LoadLevel("stage-001-opening");
				}
				if (GUI.Button(new Rect(23,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("Stage 1");
				}
				if (GUI.Button(new Rect(23,279,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-01b-ligthmapped");
				}
				if (GUI.Button(new Rect(23,364,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-01-exit-cutscene");
				}
				if (GUI.Button(new Rect(296,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-002-cutscene-001");
				}
				if (GUI.Button(new Rect(296,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-02A");
				}
				if (GUI.Button(new Rect(296,280,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-002-cutscene-003");
				}
				if (GUI.Button(new Rect(568,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-03a");
				}
				if (GUI.Button(new Rect(568,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-03b");
				}
				if (GUI.Button(new Rect(568,280,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-03d");
				}
				// The bottom-left and bottom-right buttons page through the grid: 7 ↔ 8 ↔ 9.
				// Screen 1 is back from 7, and screen 9 has only a back button.
				if (GUI.Button(new Rect(15,GGF.nh-64,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 1;
				}
				if (GUI.Button(new Rect(GGF.nw-148, GGF.nh-64,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 8;
				}
			}
			else if(currentMenu == 8) {
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainSS2, ScaleMode.StretchToFill,  true, 0);
				if (GUI.Button(new Rect(23,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-04a");
				}
				if (GUI.Button(new Rect(23,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-04b");
				}
				if (GUI.Button(new Rect(23,279,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-04c");
				}
				if (GUI.Button(new Rect(296,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-04d");
				}
				if (GUI.Button(new Rect(296,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-05a");
				}
				if (GUI.Button(new Rect(296,280,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-05c");
				}
				if (GUI.Button(new Rect(296,350,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-05d");
				}
				if (GUI.Button(new Rect(568,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-06a");
				}
				if (GUI.Button(new Rect(568,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					Time.timeScale = 1;
					Application.LoadLevel("stage-06b");
				}
				if (GUI.Button(new Rect(568,280,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-06c");
				}
				if (GUI.Button(new Rect(15,GGF.nh-64,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 7;
				}
				if (GUI.Button(new Rect(GGF.nw-148, GGF.nh-64,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 9;
				}		
			}
			else if(currentMenu == 9){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainSS3, ScaleMode.StretchToFill,  true, 0);
				if (GUI.Button(new Rect(15,GGF.nh-64,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 8;
				}
				if (GUI.Button(new Rect(23,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("Stage-07a-cutscene-001");
				}
				if (GUI.Button(new Rect(23,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-07b");
				}
				if (GUI.Button(new Rect(23,279,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("Stage-07a-cutscene-001");
				}
				if (GUI.Button(new Rect(296,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-06d");
				}
				if (GUI.Button(new Rect(296,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-07c");
				}
				if (GUI.Button(new Rect(296,280,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-07d");
				}
				if (GUI.Button(new Rect(296,364,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-08-cutscene-010");
				}
				if (GUI.Button(new Rect(568,112,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-08a");
				}
				if (GUI.Button(new Rect(568,191,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("stage-08b");
				}
				if (GUI.Button(new Rect(568,280,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("Stage-08-cutscene-001");
				}
				if (GUI.Button(new Rect(568,364,128,64), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.PlayerAlive = true;
					Time.timeScale = 1;
					Application.LoadLevel("tether-ending");
				}
			}
			else if(currentMenu == 10){
				// Screen 10 is the in-game pause screen. The left button asks for confirmation on
				// screen 22, and the right one only calls GGF.pauseGame.
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainPaused, ScaleMode.StretchToFill,  true, 0);
				if (GUI.Button(new Rect(15,375,256,120), ib, TetherStyle)) {
					Debug.Log ("No Pressed");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					currentMenu = 22;
				}
				if (GUI.Button(new Rect(GGF.nw-200,375,256,128), ib, TetherStyle)) {
					GGF.pauseGame ();
				}
			}
			else if(currentMenu == 19){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), skullOverlay, ScaleMode.StretchToFill,  true, 0);				
				// The label is 600 wide and placed at nw/2 - 300, so it sits centred on the
				// virtual screen.
				GUI.Label(new Rect(GGF.nw/2-300,GGF.nh/2-40,600,50), "ARE YOU SURE YOU WANT TO START A NEW GAME?" , style);
				// Declining leaves the scene for the main menu and records the current scene as
				// GGF.Mission.
				if (GUI.Button(new Rect(15,375,256,128), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.Mission = Application.loadedLevelName;
					Application.LoadLevel("main-menu");
				}
				if (GUI.Button(new Rect(GGF.nw-289,375,256,128), ib, TetherStyle)) {
					Debug.Log ("Continue Game Clicked");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					// Runs GGF.ResetGame before restarting time and loading the first scene, so
					// the load happens only after that reset call.
					GGF.ResetGame();
					GGF.gamePaused = false;
					Time.timeScale = 1;
					Application.LoadLevel("stage-001-opening");
				}	
			}
			else if(currentMenu == 22){
				GUI.DrawTexture(new Rect(0,0,GGF.nw,GGF.nh), mainQuit, ScaleMode.StretchToFill,  true, 0);
				// The label starts at nw/2 - 230 but is 600 wide, so it is not centred the way the
				// label on screen 19 is.
				GUI.Label(new Rect(GGF.nw/2-230,GGF.nh/2-40,600,50), "SAVE GAME AND RETURN TO MAIN MENU?" , style);
				// Declining calls GGF.pauseGame and returns to the pause screen (10).
				if (GUI.Button(new Rect(15,375,256,128), ib, TetherStyle)) {
					Debug.Log ("Reset Game Clicked");
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.pauseGame ();
					currentMenu = 10;
					
				}
				// Confirming unpauses and stores the current scene as GGF.Mission before loading
				// the main menu, the same as leaving from the death screen.
				if (GUI.Button(new Rect(GGF.nw-289,375,256,128), ib, TetherStyle)) {
					GetComponent<AudioSource>().PlayOneShot(menuClick);
					GGF.gamePaused = false;
					GGF.Mission = Application.loadedLevelName;
					Application.LoadLevel("main-menu");
				}
			}
		}
	}
}
