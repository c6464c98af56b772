/*
 * Runs a frame-rate test and shows the result. Update measures frames per second over half-second
 * windows, Countdown copies the latest figure into averagefps every two seconds, and End averages
 * the samples: 25 or more loads the opening stage, and less marks a fail. OnGUI draws the live
 * rate at step 1 and the result screen at step 2, where pass, read from GGF.pass, offers either a
 * retry through ReduceQuality or a choice to quit or play.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FIRSTPLAYOPTIMIZER : MonoBehaviour {

	public Texture littleblue;
	public Texture ib;
	public Texture background;
	public bool move;
	public int currentStep = 1;
	
	public string[] message;
	public AudioClip menuClick;
	
	public int textWidth;
	public float fontSize = 6;
	public float[] averagefps;
	public int pass = 1;
	public string quality = "Low";
	public float fpsfloat;
	public bool Pass = true;
	public string[] ResultText;
	private float alpha = 1.0f;
	 
    private bool fading;
    
    
    /// <summary>
    /// Animates alpha from 0 to 1 (fin true) or from 1 to 0 over fadeTime seconds, one step per
    /// frame; a second call made while one is running returns at once.
    /// </summary>
    public virtual IEnumerator Fade(float fadeTime, bool fin) {
        //must have no other fade operations going on at the same time
        if (fading) yield break;
        fading = true;
 
        //fade in or out?
        //fade depending on time
        var t = 0f;
        while (t < 1.0f) {
            t += Time.deltaTime/fadeTime;
            alpha = Mathf.Clamp01(fin ? t : 1.0f - t);
            yield return null;
        }
 
        fading = false;
    }
	
	public float updateInterval = 0.5f;
	
	private float accum = 0;
	
	private int frames = 0;
	
	private float timeleft; 
		
	 public GUIStyle TetherStyle;
	 
	public GUIStyle style;
	
	public bool isActive = true;
	
	public string fps = string.Empty;
	
	public virtual void Start () {
		isActive = true;
		
		pass = GGF.pass;
		
		timeleft = updateInterval;
		
		// The first sample comes at 2 s, then one every 2 s; Update sets fpsfloat only when each
		// 0.5 s window ends.
		InvokeRepeating("Countdown", 2, 2);
		
	}
	
	public int Seconds = 3;
	
	public virtual void changeStep (int step) {
		currentStep = step;
	}
	
	public float sum = 0;
	
	public float average = 0;

	public virtual void End () {
		
		isActive = false;
		currentStep = 3;
		
		for (var i = 0; i < averagefps.Length; i++){
			sum = sum + averagefps[i];
		}
		// Divides by averagefps.Length, so every slot counts, including any that Countdown has not
		// yet filled.
		average = sum / averagefps.Length;
		
		if (!(average >= 25)) {
			Pass = false;
		} else {
			//level 1, rating is Pass because you didn't catch the first quality version, it defaults to low res on the first run
		Application.LoadLevel("stage-001-opening");

		}
		// currentStep ends at 2 on both outcomes; the 3 set above is overwritten.
		currentStep = 2;
	}
		
	public int currentSample = 0;
	
	public virtual void Countdown () {
		if (!isActive) CancelInvoke("Countdown");
		// With five slots, the calls at 2, 4, 6, 8 and 10 s fill them, the call at 12 s clears
		// isActive, and the call at 14 s cancels the repeat.
		if (currentSample < averagefps.Length){
			averagefps[currentSample] = fpsfloat;
			currentSample+=1;
		} else {
			isActive = false;
		}
	}

	public virtual void SaveQuality () {
	
	}
	
	public virtual void Update () {
	
		//SET A DIVIDER TO THE LAST MEASUREMENT OF TIME
		//EXAMPLE: first time we take a measurement, it is 0 (since nothing has run/the game just loaded)
		//so we take a medium test
		timeleft-=Time.deltaTime;
		// Adds the instantaneous rate each frame; at 60 fps with timeScale 1 each frame adds about
		// 60, so 30 frames in 0.5 s give accum about 1800, and 1800/30 = 60.
		accum+= (Time.timeScale/Time.deltaTime);
		++frames;
		
    	//Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ) {
 			fps= string.Empty + ((accum/frames)).ToString("f2");
 			fpsfloat = accum/frames;
 			timeleft= updateInterval;
        	accum=0.0f;
        	frames = 0;
		}
	}
	
	public virtual void ReduceQuality () {
		QualitySettings.antiAliasing = 0;
		QualitySettings.pixelLightCount = 0;
		QualitySettings.vSyncCount = 0;
		QualitySettings.blendWeights = BlendWeights.OneBone;
		
		GGF.LowQuality = 1;
		GGF.pass = 2;
		// Reloading the current level restarts the test; Start then reads GGF.pass as 2, so a
		// second fail shows the quit-or-play screen.
		Application.LoadLevel(Application.loadedLevel);
				
	}

	public virtual void OnGUI () {
			
			float rx = Screen.width / GGF.nw; float ry = Screen.height / GGF.nh;
		     // Scales the GUI so that layout in the GGF.nw by GGF.nh space stretches to the actual
		     // screen.
		     GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
		     
		     if(currentStep == 2){
		     	GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), background, ScaleMode.StretchToFill, true);
		     	
			  	if(Pass == false){
			  		if (pass == 1) {
			  			
			  			 // Width is estimated as characters times fontSize, then centred: 20
			  			 // characters at 6 give 120, placed at GGF.nw/2 - 60.
			  			 textWidth = (int)(ResultText[0].Length * fontSize);
					    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 -45, textWidth, 50), ResultText[0], style);
					    
					    textWidth = (int)(ResultText[1].Length * fontSize);
					    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 -25, textWidth, 50), ResultText[1], style);
					    
					    // 28 characters fit the 23-character prefix plus a five-character average
					    // such as 24.50.
					    textWidth = (int)(28 * fontSize);
					    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 - 5, textWidth, 50), 
					    	"Your Averaged FPS was: " + average.ToString("f2"), style);
			  			
			  			
		    GUI.Label (new Rect(25, GGF.nh - 64, 400, 64), "RESET STRESS TEST", TetherStyle);
		    if(GUI.Button(new Rect (0, GGF.nh - 120, 256, 180),  ib, TetherStyle)){
				print("Reset Pressed");
		    	ReduceQuality();
			}
			  		}if (pass == 2) {
			  			textWidth = (int)(ResultText[2].Length * fontSize);
					    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 - 45, textWidth, 50), ResultText[2], style);
					    
					    textWidth = (int)(ResultText[3].Length * fontSize);
					    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 - 25, textWidth, 50), ResultText[3], style);
					    
					    textWidth = (int)(32 * fontSize);
					    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 - 5, textWidth, 50), 
					    	"Your Averaged FPS was still: " + average.ToString("f2"), style);
			  			
		    GUI.Label (new Rect(25, GGF.nh - 64, 400, 64), "QUIT GAME", TetherStyle);
		    if(GUI.Button(new Rect (0, GGF.nh - 120, 256, 180),  ib, TetherStyle)){
				print("Reset Pressed");
		    	Application.Quit();
			}
				GUI.Label (new Rect( GGF.nw - 150, GGF.nh - 64, 400, 64), "PLAY TETHER3D", TetherStyle);
				    if(GUI.Button(new Rect (GGF.nw - 289, GGF.nh - 120, 256, 180),  ib, TetherStyle)){
						print("Quit Game");
						GetComponent<AudioSource>().PlayOneShot(menuClick);
			    		Application.LoadLevel("stage-001-opening");
			    	}	
			  		}
			  	}
		     }
		     
		     if(currentStep == 1){
		     		textWidth = (int)(message[0].Length * fontSize);
				    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 -45, textWidth, 50), message[0], style);
				    
				    textWidth = (int)(message[1].Length * fontSize);
				    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 -30, textWidth, 50), message[1], style);
				    
				    textWidth = (int)(26 * fontSize);
				    GUI.Label(new Rect(GGF.nw/2 - textWidth/2, GGF.nh/2 - 15, textWidth, 50), 
				    	"Frame Per Second: " + fps, style);
					}
	}

	public virtual void Main () {
	}
}
