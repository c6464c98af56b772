/*
 * Draws a held cover button at bottom left in a virtual GGF.nw by GGF.nh GUI space. While held it
 * sets coverPressed and the static incover flag and disables the Gun on this object; on release it
 * re-enables the Gun and swaps back the light texture. Nothing is drawn while paused or when the
 * player is dead.
 */
using System;
using UnityEngine;


	[Serializable]
	public class PathCam : MonoBehaviour
	{
		public AudioClip reloadSfx;
		public Texture coverbutton;
		public Texture coverbuttondark;
		private Texture updownCover;
		[NonSerialized]
		public static bool  incover;
		public bool  coverPressed;
		public int covertick;
		public Texture ib;
		public GUIStyle  TetherStyle;

		public Rect ccrect = new Rect(0, 0,128, 128);
		public float delay = 0.3f;
		private float clickTime;

		public virtual void  Start ()
		{
			updownCover =coverbutton;
		}
		public virtual void  Update ()
		{

		
		}
		public virtual bool  inCover ()
		{
			return coverPressed;
		}
		
		public virtual void  OnGUI ()
		{		
		
		if(GGF.gamePaused ==false)
			{
				float grx = Screen.width / GGF.nw;
				float gry = Screen.height / GGF.nh;
				
				// Scales every GUI rect from the virtual layout to the real screen size.
				GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(grx, gry, 1));	
			
						if(GGF.PlayerAlive == true)
						{	
					
								// RepeatButton is true on every event while held. Release is
								// handled only on Repaint, so Layout events, where it also returns
								// false, don't clear the state.
								if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 128, 128), ib, TetherStyle))

									{
										((Gun)gameObject.GetComponent(typeof(Gun))).canFire(false);
										
								 		coverPressed = true;
										incover = true;
										updownCover = coverbuttondark;	
									}						
						else if (Event.current.type ==EventType.Repaint) 
									{
										((Gun)gameObject.GetComponent(typeof(Gun))).canFire(true);
										updownCover = coverbutton;	
										coverPressed = false;							
										incover = false;
									}

						GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), updownCover,ScaleMode.StretchToFill, true);
						}
			}		
		}
		
	}
