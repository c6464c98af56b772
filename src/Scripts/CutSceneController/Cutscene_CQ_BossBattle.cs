/*
 * Plays a scripted boss-battle intro. On start it sets the main camera's field of view, starts the
 * actor and camera animations and the scene audio, fades in from black, and switches off the
 * gameplay components on this object. Each frame, Update advances a whole-second counter and keeps
 * this object on the dolly, facing the target point. Once the counter reaches StartNextSceneAfter,
 * it either fades out and loads LevelName or hands control back to gameplay. The Fade coroutine
 * writes alpha, and OnGUI reads it to draw the black overlay.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Cutscene_CQ_BossBattle : MonoBehaviour
{


	  public GameObject CutSceneCameraScript;
	  public GameObject CutSceneActorsScript;
	  public GameObject removeScriptedSceneObject;
	  public Transform targetPoint;
	  public Transform CameraDolly;
	  public AudioClip SceneAudio;
	  public Texture blackOverlay;
	  /// <summary>
	  /// Whole second at which the scene ends, compared against sec.
	  /// </summary>
	  public int StartNextSceneAfter;
	  public string LevelName = "None";
	  public int sec;
	  public int FOV = 30;
	  public int EndFOV = 62;
	  public float timer;
	  public int SetCheckPoint;
	  public bool SceneTriggered;
	  public bool LoadSceneOnEnd;
	  /// <summary>
	  /// Overlay opacity from 0 to 1, written by Fade and read by OnGUI.
	  /// </summary>
	  private float alpha;
	  private bool fading;
	  /// <summary>
	  /// Cleared once the end action runs, so it happens only one time even though sec stays equal
	  /// to StartNextSceneAfter for a full second of frames.
	  /// </summary>
	  private bool working = true;

	  
	   public virtual IEnumerator  Fade ( float  fadeTime  ,   bool  fin  )
			  {
				    // A call made while a fade is running ends at once, so two fades never write
				    // alpha at the same time.
				    if ( fading  )
			        yield break;
				    fading = true;
				    float  t = 0;
				    while ( t < 1f )
			        {
					      // With fadeTime 2 and a 0.02 s frame, t rises by 0.01 per frame, so the
					      // fade lasts about 100 frames.
					      t = t + UnityEngine.Time.deltaTime / fadeTime;
					      // fin false fades in from black (alpha 1 down to 0); fin true fades out
					      // to black (alpha 0 up to 1).
					      alpha = Mathf.Clamp01 ( !fin ? 1 - t : t ) ;
					      yield return null;
				    }
				    fading = false;
			} 
	  
	   public virtual void  CountUp (  )
			  {
				    timer = timer + UnityEngine.Time.deltaTime;
				    if ( timer >= 1f )
			        {
					      sec++;
					      // Reset to zero rather than reduced by one, so the fraction past a
					      // second is dropped and each counted second runs slightly long.
					      timer = 0;
				    }
			} 
	  
	   public virtual void  Start (  )
			  {
				    UnityEngine.Camera.main.fieldOfView = (float)FOV;
				    ( ( CutSceneAnimations ) CutSceneActorsScript.GetComponent ( typeof ( CutSceneAnimations ) ) ).Play (  ) ;
				    ( ( CutSceneAnimations ) CutSceneCameraScript.GetComponent ( typeof ( CutSceneAnimations ) ) ).Play (  ) ;
				    GetComponent<AudioSource>().PlayOneShot ( SceneAudio ) ;
				    StartCoroutine ( Fade ( 2f, false ) ) ;
				    ( ( StopAndPopCam ) gameObject.GetComponent ( typeof ( StopAndPopCam ) ) ).enabled = false;
				    ( ( MainMenu ) gameObject.GetComponent ( typeof ( MainMenu ) ) ).enabled = false;
				    ( ( Gun ) gameObject.GetComponent ( typeof ( Gun ) ) ).enabled = false;
			} 
	  
	   public virtual void  Update (  )
			  {
				    CountUp (  ) ;
				    transform.position = CameraDolly.position;
				    transform.LookAt ( targetPoint.position ) ;
				    if ( LoadSceneOnEnd )
			        {
					      if ( sec == StartNextSceneAfter && working )
				          {
						        StartCoroutine ( Fade ( 2f, true ) ) ;
						        working = false;
					      }
					      // The two-second fade has finished by now, leaving about one second of
					      // full black before the level loads.
					      if ( sec >= StartNextSceneAfter + 3 )
						        UnityEngine.Application.LoadLevel ( LevelName ) ;
				    
				    }
				    else 
					      if ( sec == StartNextSceneAfter && working )
				        {
						      ( ( DollyPopCam_BossBattle ) gameObject.GetComponent ( typeof ( DollyPopCam_BossBattle ) ) ).ResetPosition (  ) ;
						      ( ( StopAndPopCam ) gameObject.GetComponent ( typeof ( StopAndPopCam ) ) ).enabled = true;
						      ( ( MainMenu ) gameObject.GetComponent ( typeof ( MainMenu ) ) ).enabled = true;
						      ( ( Gun ) gameObject.GetComponent ( typeof ( Gun ) ) ).enabled = true;
						      // Part of handing back control: the components Start turned off are
						      // enabled again, the camera zooms to EndFOV, and this script is then
						      // disabled, which also stops its Update and OnGUI.
						      StartCoroutine ( ( ( FOVController ) gameObject.GetComponent ( typeof ( FOVController ) ) ).ZoomTo (  0.4f ,   true ,   true ,   EndFOV ) ) ;
						      ( ( Cutscene_CQ_BossBattle ) gameObject.GetComponent ( typeof ( Cutscene_CQ_BossBattle ) ) ).enabled = false;
						      // Moves the scripted scene object to a fixed position instead of
						      // destroying it.
						      removeScriptedSceneObject.transform.position = new Vector3 ( 55 ,   - 55 ,   55 ) ;
						      working = false;
					    }
				    
			} 
	  
	   public virtual void  OnGUI (  )
			  {
				    if ( GGF.gamePaused == false )
			        {
					      float  num = UnityEngine.Screen.width / GGF.nw;
					      float  num2 = UnityEngine.Screen.height / GGF.nh;
					      GUI.matrix = Matrix4x4.TRS ( new Vector3 ( 0 ,   0 ,   0 ) ,   Quaternion.identity ,   new Vector3 ( num ,   num2  ,   1 )  ) ;
					      Color  color = GUI.color;
					      color.a = alpha;
					      GUI.color = color;
					      GUI.DrawTexture ( new Rect ( 0 ,   0 ,   GGF.nw ,   GGF.nh )  ,   blackOverlay ,   ScaleMode.StretchToFill ,   true ) ;
					      // Alpha goes back to opaque after the overlay is drawn, so later GUI
					      // drawing is not tinted by it.
					      color = GUI.color;
					      color.a = 1;
					      GUI.color = color;
				    }
				    
			} 
	  
	   public virtual void  Main (  )
			  {
			} 
}
