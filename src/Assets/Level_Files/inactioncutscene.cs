/*
 * Drives a timed in-game cutscene. The player's first entry clears WaitOnTrigger. Update then
 * counts whole seconds, fires the scene at second 1 through fireWhenReady, and keeps the game
 * camera on CameraDolly facing targetPoint while it runs. When the counter reaches
 * StartNextSceneAfter, it either loads LevelName or restores each thing fireWhenReady switched off
 * (gun, camera scripts, menu, player hitbox, FOV) and disables itself.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class inactioncutscene : MonoBehaviour
{

    public bool ExitOnEnd;
    public bool debugmode = true;
    public Transform targetPoint;
    public Transform CameraDolly;
    public GameObject CutSceneCameraScript;
    public GameObject CutSceneActorsScript;
    public AudioClip[] SceneAudio;
    public int[] SceneName;
    public Transform[] SceneLocation;
    public Texture blackOverlay;
    public int[] StartNextSceneAfter;
    public int sec;
    public float timer;
    public int FOV = 18;
    public bool triggered;
    private float alpha = 0;
    public bool useSubtitles;
    private bool fading = false;
    private bool working = true;
    public string CameraAnimation = "None";
    public int CurrentsceneCount;
    public int MaxSceneCount;
    public GameObject Dolly;
    public int OriginalFOV;
    public int[] SceneFOV;
    public GameObject GameCamera;
    public String LevelName = String.Empty;
    public int NextWP;
    public bool EnableRendererOnTrigger;
    public GameObject RenderCue;
    public GameObject Player;
    public int currentScene;
    public bool usesubtitles;
    public bool WaitOnTrigger;
    public bool alldone;
    public bool running;
    public bool firstTrigger;

	/// <summary>
	/// Moves alpha, the opacity of the black overlay drawn in OnGUI, from 0 to 1 when fin is true
	/// and from 1 to 0 otherwise over fadeTime seconds. With fadeTime 2, alpha is about 0.5 after
	/// one second. A call made while a fade is running exits at once.
	/// </summary>
	public IEnumerator Fade(float fadeTime, bool fin)
	{
		if (fading)
			yield break;

		fading = true;

		float t = 0;
		while (t < 1)
    {
				t += Time.deltaTime / fadeTime;
				alpha = Mathf.Clamp01(fin ? t : 1 - t);
				yield return null;
		}

		fading = false;
	}

    public int getTime()
    {
        return sec;
    }

    public void CountUp()
    {
        timer = timer + Time.deltaTime;
        if (timer >= 1)
        {
            sec++;
            timer = 0;
        }
    }

    public void Start()
    {
		OriginalFOV = (int)Camera.main.fieldOfView;
		GameCamera = GameObject.FindGameObjectWithTag("MainCamera");
        Player = GameObject.FindGameObjectWithTag("Player");
        Dolly = GameObject.FindGameObjectWithTag("Dolly");
    }

    public void fireWhenReady()
    {
        // Outside the triggered latch, so the cue is switched on at every call, and Update calls
        // this on each frame of second 1.
        if (EnableRendererOnTrigger)
        {
            RenderCue.GetComponent<AreaRenderSwitch>().On();
        }

        if (!triggered)
        {
            // SceneLocation, SceneFOV, SceneAudio and SceneName are all read at CurrentsceneCount,
            // so each needs an entry at that index.
            CutSceneActorsScript.transform.localPosition = SceneLocation[CurrentsceneCount].position;
            CutSceneCameraScript.transform.localPosition = SceneLocation[CurrentsceneCount].position;
            CutSceneActorsScript.transform.localRotation = SceneLocation[CurrentsceneCount].rotation;
            CutSceneCameraScript.transform.localRotation = SceneLocation[CurrentsceneCount].rotation;
            // Captured again at fire time, replacing Start's value, so the ending restores the FOV
            // in effect just before the scene.
            OriginalFOV = (int)Camera.main.fieldOfView;
            Debug.Log("Cutscene Fired!");
            GameCamera.GetComponent<Gun>().ToggleOff();
            GameCamera.GetComponent<DollyPopCam>().ByPass(true);
            GameCamera.GetComponent<StopAndPopCam>().enabled = false;
            GameCamera.GetComponent<MainMenu>().enabled = false;
            Player.GetComponent<playerHitBox>().enabled = false;
            if (usesubtitles)
            {
                gameObject.GetComponent<subtitles>().enabled = true;
                gameObject.GetComponent<subtitles>().Trigger();
            }
			Camera.main.fieldOfView = (float)SceneFOV[CurrentsceneCount];
            GetComponent<AudioSource>().PlayOneShot(SceneAudio[CurrentsceneCount]);
            CutSceneActorsScript.GetComponent<JumpCutSceneAnimations>().Play(SceneName[CurrentsceneCount]);
            CutSceneCameraScript.GetComponent<JumpCutSceneAnimations>().Play(SceneName[CurrentsceneCount]);
            running = true;
            triggered = true;
        }
    }

    public void Update()
    {
        // alldone keeps this idle once the ending has run. WaitOnTrigger holds the counter until
        // the player enters, so leaving it false starts the scene at load.
        if (!alldone && !WaitOnTrigger)
        {
            CountUp();

            if (sec == 1)
            {
                fireWhenReady();
            }

            // Copied on every frame while running, so the game camera follows CameraDolly and
            // faces targetPoint for the whole scene.
            if (running)
            {
                GameCamera.transform.position = CameraDolly.position;
                GameCamera.transform.LookAt(targetPoint.position);
            }

            // Matched by equality as the counter steps up by one; with a value of 12, the scene
            // plays from second 1 until second 12.
            if (sec == StartNextSceneAfter[CurrentsceneCount])
            {
                // Loads LevelName by name and skips all the restoring below.
                if (ExitOnEnd)
                {
					Application.LoadLevel(LevelName);
                }
                else
                {
                     Camera.main.fieldOfView = OriginalFOV;
                     Player.GetComponent<playerHitBox>().enabled = true;
                    
                     GameCamera.GetComponent<DollyPopCam>().ByPass(false);
                    Debug.Log("Resetting hitbox and camera bypass is off");
                    GameCamera.GetComponent<StopAndPopCam>().enabled = true;
                    GameCamera.GetComponent<MainMenu>().enabled = true;
                    GameCamera.GetComponent<DollyPopCam>().ResetPosition();
                    Debug.Log("resetting Position");
                    Dolly.GetComponent<StopAndPopPath>().triggerNext();
                    Debug.Log("Triggering next path point..");
                    if (EnableRendererOnTrigger)
                    {
                        StartCoroutine(RenderCue.GetComponent<AreaRenderSwitch>().Off());
                    }

                    // Stops further Update calls; alldone and sec = 0 below also keep it idle if
                    // it is enabled again.
                    gameObject.GetComponent<inactioncutscene>().enabled = false;
                    if (usesubtitles)
                    {
                        gameObject.GetComponent<subtitles>().enabled = false;
                    }
                    Debug.Log("Resetting Gun,");
                    GameCamera.GetComponent<Gun>().ToggleOn();
                    working = false;
					running = false;
					alldone = true;
					sec = 0;
                }
            }
        }
    }

    public void OnTriggerEnter(Collider theCollision)
    {
        // firstTrigger limits this to the first Player contact, which sets the checkpoint to
        // NextWP and releases WaitOnTrigger so Update begins counting.
        if (theCollision.gameObject.tag == "Player" &&  !firstTrigger)
        {
            firstTrigger = true;
            Debug.Log("setting action cutscene wp to " + NextWP);
            GGF.CheckPoint = NextWP;
            GameCamera.GetComponent<Gun>().ToggleOff(); 
            WaitOnTrigger = false;

        }
    }

	public void OnGUI()
	{
        if (!GGF.gamePaused)
        {
            var scaleX = Screen.width / GGF.nw;
            var scaleY = Screen.height / GGF.nh;
            GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));
            
            if (debugmode)
                GUI.Label(new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 45, 300, 90), sec + "Seconds");

            // Draws the full-screen black texture at the fade alpha, then resets the GUI alpha to
            // 1 so later GUI drawing is not faded.
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), blackOverlay, ScaleMode.StretchToFill, true);
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
        }
	}

}
