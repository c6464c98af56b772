/*
 * Runs a cutscene as a series of numbered scenes, timed by a counter of whole seconds. Each scene
 * index picks an animation on every linked JumpCutSceneAnimations object and a clip from
 * SceneAudio. It also picks entries from StartNextSceneAfter, EndOnWhichScene and LevelName, so
 * every array needs an entry for each index reached. The object follows CameraDolly and faces
 * targetPoint, and OnGUI draws a black overlay whose alpha is set by Fade.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JumpCutscene : MonoBehaviour{
	public int GoodOrBadEnding;
	public bool endofGame;
	public bool debugmode;
	public Transform targetPoint;
	public Transform CameraDolly;
	public GameObject CutSceneCameraScript;
	public GameObject CutSceneActorsScript;
	public GameObject HelperScript1;
	public GameObject HelperScript2;
	public AudioClip[] SceneAudio;
	public Texture blackOverlay;
	public int[] StartNextSceneAfter;
	public int[] NumberOfScenes;
	public int[] EndOnWhichScene;
	public string[] JumpToWhichLevels;
	public string[] LevelName;
	public int sec;
	public float timer;
	public int FOV;
	public bool triggered;
	private float alpha;
	private bool fading;
	private bool working;
	public string CameraAnimation;
	public int CurrentsceneCount;
	public int MaxSceneCount;
	
	/// <summary>
	/// Only one fade runs at a time, and a call made during a fade returns at once. When fin is
	/// true, alpha rises from 0 to 1 toward black; when it is false, alpha falls from 1 to 0.
	/// </summary>
	public virtual IEnumerator Fade (float fadeTime, bool fin){
		if (fading){
			yield break;
		}
		else{
			fading = true;
			float t = 0;
			while (t < 1.0F){
				t += Time.deltaTime / fadeTime;
				alpha = Mathf.Clamp01(!fin ? (1.0F - t) : t);
				yield return null;
			}
			fading = false;
			yield break;
		}
	}

	public virtual int getTime (){
		return sec;
	}

	public virtual void CountUp (){
		timer += Time.deltaTime;
		// The leftover fraction of a second is dropped when timer resets, so sec counts roughly
		// whole seconds.
		if (timer >= 1){
			sec ++;
			timer = 0;
		}
	}

	public virtual void Start (){
		MaxSceneCount = NumberOfScenes.Length;
		// With a fade time of 0, the first step pushes t past 1, so the overlay is fully black
		// from the first frame.
		StartCoroutine(Fade(0, true));
		GoodOrBadEnding = GGF.GoodEnding;
	}

	public virtual void fireWhenReady (){
		if (!triggered){
			Camera.main.fieldOfView = FOV;
			((JumpCutSceneAnimations)(CutSceneActorsScript.GetComponent(typeof(JumpCutSceneAnimations)))).Play(CurrentsceneCount);
			((JumpCutSceneAnimations)(CutSceneCameraScript.GetComponent(typeof(JumpCutSceneAnimations)))).Play(CurrentsceneCount);
			if (HelperScript1){
				((JumpCutSceneAnimations)(HelperScript1.GetComponent(typeof(JumpCutSceneAnimations)))).Play(CurrentsceneCount);
			}
			if (HelperScript2){
				((JumpCutSceneAnimations)(HelperScript2.GetComponent(typeof(JumpCutSceneAnimations)))).Play(CurrentsceneCount);
			}
			this.GetComponent<AudioSource>().PlayOneShot(SceneAudio[CurrentsceneCount]);
			if (CurrentsceneCount == 0){
				StartCoroutine(Fade(3.0F, false));
			}
			// triggered stops the scene from firing again on every frame while sec stays at 1;
			// Update clears it when it moves to a new scene.
			triggered = true;
		}
	}

	public virtual void Update (){
		CountUp();
		if (sec == 1){
			fireWhenReady();
		}
		this.transform.position = CameraDolly.position;
		this.transform.LookAt(targetPoint.position);
		// For example, with StartNextSceneAfter[0] = 5, scene 0 fires at sec 1. At sec 5 the code
		// below moves to scene 1 and sets sec back to 1, so scene 1 fires on the next frame.
		if (sec == StartNextSceneAfter[CurrentsceneCount]){
			if (EndOnWhichScene[CurrentsceneCount] == 1){
				if (working){
					StartCoroutine(Fade(2.0F, true));
					working = false;
				}
				Application.LoadLevel(LevelName[CurrentsceneCount]);
			}
		}
		if (sec == StartNextSceneAfter[CurrentsceneCount]){
			// At the end of the game, the ending read in Start picks the branch: scene 2 when
			// GoodOrBadEnding is non-zero, scene 1 otherwise.
			if (endofGame){
				if (GoodOrBadEnding != 0){
					triggered = false;
					sec = 1;
					CurrentsceneCount = 2;
				}
				else{
					CurrentsceneCount = 1;
					triggered = false;
					sec = 1;
				}
			}
			else if (CurrentsceneCount < MaxSceneCount - 1){
				// On the last scene without endofGame, nothing advances and sec keeps counting.
				CurrentsceneCount ++;
				triggered = false;
				sec = 1;
			}
		}
	}

	public virtual void OnGUI (){
		if (!GGF.gamePaused){
			float rx = (Screen.width / GGF.nw);
			float ry = (Screen.height / GGF.nh);
			// Scales GUI drawing from the GGF.nw by GGF.nh layout to the real screen size.
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
			if (debugmode){
				GUI.Label(new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 45, 300, 90), (sec + "Seconds"));
			}
			Color _c = GUI.color;
			_c.a = alpha;
			GUI.color = _c;
			GUI.DrawTexture(new Rect(0, 0, GGF.nw, GGF.nh), blackOverlay, ScaleMode.StretchToFill, true);
			// Alpha is set back to 1 so that later GUI drawing is not faded.
			Color _c2 = GUI.color;
			_c2.a = 1.0F;
			GUI.color = _c2;
		}
	}

	public JumpCutscene (){
		debugmode = true;
		FOV = 18;
		working = true;
		CameraAnimation = "None";
	}

	public virtual void Main (){
	}
}
