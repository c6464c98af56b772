/*
 * Runs a timed cutscene from the main camera. Update counts whole seconds, and at second one
 * fireWhenReady narrows the field of view, starts the actor and camera animations, switches off
 * the gun, dolly camera and player hit box, and plays the optional audio. While running, the
 * object follows CameraDolly and faces targetPoint. When the count reaches StartNextSceneAfter,
 * Update undoes that setup, plays EndAnimation on the actors, makes the player invulnerable and
 * sets alldone.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ActionCutscene : MonoBehaviour
{
	/// <summary>
	/// While true, Update does nothing until TriggerCutscene clears it.
	/// </summary>
	public bool WaitOnTrigger;
	public bool debugmode = true;
	public Transform targetPoint;
	public Transform CameraDolly;
	public GameObject CutSceneCameraScript;
	public GameObject CutSceneActorsScript;
	public GameObject Player;
	public GameObject HelperScript1;
	public GameObject HelperScript2;
	public AudioClip SceneAudio;
	public Texture blackOverlay;
	public int StartNextSceneAfter;
	public string LevelName = "None";
	/// <summary>
	/// TriggerCutscene sets this to 1, so the start work runs on the next Update before a full
	/// second can pass.
	/// </summary>
	public int sec;
	public float timer = 0;
	public int FOV = 18;
	public int OldFov;
	public bool triggered;
	public GameObject EndPoint;
	public GameObject LookAt;
	public string EndAnimation = "idle";
	float alpha;
	bool fading = false;
	bool working = true;
	public string CameraAnimation = "None";
	public GameObject GameCamera;
	public bool alldone = false;


	public bool running;


	/// <summary>
	/// Moves alpha over fadeTime seconds, from 1 to 0 when fin is false or from 0 to 1 when it is
	/// true. A call made while a fade is already running ends at once.
	/// </summary>
	public virtual IEnumerator Fade(float fadeTime, bool fin) {
		if (fading) 
			yield break;
	
		fading = true;
		float t = 0;
		while (t < 1) {
			t +=  Time.deltaTime / fadeTime;
			alpha = Mathf.Clamp01(!fin ? 1 - t : t);
			yield return null;
		}
		fading = false;
	}



	public virtual int getTime() 
	{
	
		return sec;
	
	}



	public virtual void TriggerCutscene()
	{
		WaitOnTrigger = false;
		sec = 1;


	}
	/// <summary>
	/// A new second is counted whenever the built-up frame time reaches 1. Any time past 1 is
	/// dropped because timer goes back to zero.
	/// </summary>
	public virtual void CountUp()
	{
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			sec += 1;
			timer = 0;
		}
	}

	public virtual void Start()
	{
		
		GameCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Player = GameObject.FindGameObjectWithTag("Player");
		OldFov = (int)Camera.main.fieldOfView;
	}



	public virtual void fireWhenReady()
	{
		Debug.Log("Cutscene Fired!");
		// sec can stay 1 for many frames, so triggered keeps the start work to a single run.
		if (!triggered)
		{
		Camera.main.fieldOfView = FOV;
		
		
		((CutSceneAnimations)CutSceneActorsScript.GetComponent(typeof(CutSceneAnimations))).Play();
		((CutSceneAnimations)CutSceneCameraScript.GetComponent(typeof(CutSceneAnimations))).Play();
			
		
		((Gun)GameCamera.GetComponent(typeof(Gun))).ToggleOff();
		((DollyPopCam)GameCamera.GetComponent(typeof(DollyPopCam))).ByPass(true);
		((playerHitBox)Player.GetComponent(typeof(playerHitBox))).enabled = false;
		
		
		running = true;

			if (SceneAudio)
			{
	   		GetComponent<AudioSource>().PlayOneShot(SceneAudio);
			}
			
		triggered = true;
			
		}

	}
	public virtual void Update()
	{
		
		if (!alldone)
		{
			if (!WaitOnTrigger)
			{
				CountUp();
				if (sec == 1)
				{
					fireWhenReady();
				}
				if (running)
				{
					transform.position = CameraDolly.position;
				
					transform.LookAt(targetPoint.position);
				}
				// With StartNextSceneAfter set to 10, this runs about nine seconds after firing,
				// because counting starts from 1.
				if (sec ==  StartNextSceneAfter)
				{
				Camera.main.fieldOfView = OldFov;
				
				
				((Gun)GameCamera.GetComponent(typeof(Gun))).ToggleOn();
				((DollyPopCam)GameCamera.GetComponent(typeof(DollyPopCam))).ResetPosition();
				((DollyPopCam)GameCamera.GetComponent(typeof(DollyPopCam))).ByPass(false);
				((playerHitBox)Player.GetComponent(typeof(playerHitBox))).enabled = true;
				
				((CutSceneAnimations)CutSceneActorsScript.GetComponent(typeof(CutSceneAnimations))).PlayScene(EndAnimation);
				
				((playerHitBox)Player.GetComponent(typeof(playerHitBox))).Invulnerable();
				
				working = false;
				
				running = false;
				
				// Moves sec past the end value, so this branch cannot match again even apart from
				// alldone.
				sec += 1;
				((ActionCutscene)GameCamera.GetComponent(typeof(ActionCutscene))).enabled = false;
				alldone = true;
				}
			}
		}
	}
	public virtual void Main(){	}
}
