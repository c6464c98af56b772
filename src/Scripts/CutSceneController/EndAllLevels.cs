/*
 * Plays a closing cutscene that ends by loading another level. On start it sets the camera field
 * of view, starts the actor and camera animations and the audio, and fades in from black. Each
 * frame it counts whole seconds and follows the dolly while facing the target. It fades to black
 * when sec reaches StartNextSceneAfter and loads LevelName three seconds later. OnGUI draws an
 * elapsed-seconds label and the black overlay at the alpha set by Fade.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections;

[Serializable]
public class EndAllLevels : MonoBehaviour
{


	  public Transform targetPoint;
	  public Transform CameraDolly;
	  public GameObject CutSceneCameraScript;
	  public GameObject CutSceneActorsScript;
	  public AudioClip SceneAudio;
	  public Texture blackOverlay;
	  public int StartNextSceneAfter;
	  public string LevelName = "None";
	  public int sec;
	  public float timer;
	  public int FOV = 18;
	  private float alpha;
	  private bool fading;
	  /// <summary>
	  /// One-shot guard, so the fade-out starts just once during the frames where sec equals
	  /// StartNextSceneAfter.
	  /// </summary>
	  private bool working = true;
	  public string CameraAnimation = "None";

	  
	   public virtual IEnumerator  Fade ( float  fadeTime  ,   bool  fin  )
			  {
				    // Ignores a call while another fade is running.
				    if ( fading  )
			        yield break;
				    fading = true;
				    float  t = 0;
				    while ( t < 1f )
			        {
					      t = t + UnityEngine.Time.deltaTime / fadeTime;
					      alpha = Mathf.Clamp01 ( !fin ? 1 - t : t ) ;
					      yield return null;
				    }
				    fading = false;
			} 
	  
	   public virtual void  CountUp (  )
			  {
				    timer = timer + UnityEngine.Time.deltaTime;
				    // Any fraction past one second is discarded by the reset below.
				    if ( timer >= 1f )
			        {
					      sec++;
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
			} 
	  
	   public virtual void  Update (  )
			  {
				    CountUp (  ) ;
				    transform.position = CameraDolly.position;
				    transform.LookAt ( targetPoint.position ) ;
				    if ( sec == StartNextSceneAfter && working )
			        {
					      StartCoroutine ( Fade ( 2f, true ) ) ;
					      working = false;
				    }
				    // Three seconds after the fade-out starts; the fade takes two, so the screen
				    // stays black for about one second before loading.
				    if ( sec >= StartNextSceneAfter + 3 )
					      UnityEngine.Application.LoadLevel ( LevelName ) ;
				    
			} 
	  
	   public virtual void  OnGUI (  )
			  {
				    if ( GGF.gamePaused == false )
			        {
					      float  num = UnityEngine.Screen.width / GGF.nw;
					      float  num2 = UnityEngine.Screen.height / GGF.nh;
					      GUI.matrix = Matrix4x4.TRS ( new Vector3 ( 0 ,   0 ,   0 ) ,   Quaternion.identity ,   new Vector3 ( num ,   num2  ,   1 )  ) ;
					      // Shows the elapsed seconds, for example sec 5 gives "5Seconds". It is
					      // drawn before the overlay, so the fade covers it.
					      GUI.Label ( new Rect ( UnityEngine.Screen.width / 2 - 150 ,   UnityEngine.Screen.height / 2 - 45 ,   300 ,   90 )  ,   RuntimeServices.op_Addition ( sec ,   "Seconds" )  ) ;
					      Color  color = GUI.color;
					      color.a = alpha;
					      GUI.color = color;
					      GUI.DrawTexture ( new Rect ( 0 ,   0 ,   GGF.nw ,   GGF.nh )  ,   blackOverlay ,   ScaleMode.StretchToFill ,   true ) ;
					      color = GUI.color;
					      // Reset to opaque, so the next frame's label is not drawn at the
					      // overlay's alpha.
					      color.a = 1;
					      GUI.color = color;
				    }
				    
			} 
	  
	   public virtual void  Main (  )
			  {
			} 
}
