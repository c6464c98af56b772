/*
 * Shows on-screen cover buttons whose count, side and meaning depend on StopAndPopPath.WPtype, and
 * publishes their state through static flags. OnGUI sets and clears the flags and toggles the Gun
 * on the MainCamera-tagged object. Update, which Unity runs before OnGUI each frame, reads the
 * flags to set GGF.coverPressed, optionally advance the Dolly's path, pick dark or light textures
 * for the next draw and spin TetherShaft. The hover string, filled from GUI tooltips in OnGUI, is
 * how a "c" waypoint sets center cover.
 */
using System;
using UnityEngine;


	[Serializable]
	public class StopTrapCam : MonoBehaviour
	{
		public AudioClip reloadSfx;
		public Texture leftbutton;
		public Texture rightbutton;
		public Texture centerbutton;
		public Texture centerbuttondark;
		public Texture waitbutton;		
		public GameObject Player;
		/// <summary>
		/// These are the textures drawn in OnGUI. Update reassigns each one on every unpaused frame
		/// from its flag, choosing centerbuttondark while that button is held.
		/// </summary>
		private Texture lCover;
		private Texture rCover;
		
		private Texture cCover;
		private Texture wCover;
		private Texture qCover;
		
		
		
		private Texture Punch;		
		private Texture Shoot;
		/// <summary>
		/// Static, so other components can read them without a reference; all instances share them.
		/// </summary>
		[NonSerialized]
		public static bool  incover;
		[NonSerialized]
		public static bool  lcoverPressed;
		[NonSerialized]
		public static bool  ccoverPressed;
		[NonSerialized]
		public static bool  rcoverPressed;
		[NonSerialized]
		public static bool  coverPressed;
		[NonSerialized]
		public static bool  wcoverPressed;
		[NonSerialized]
		public static bool  qcoverPressed;
		public int covertick;
		public Texture ib2;
		public GameObject TetherShaft;
		public GameObject TetherShaftObstacles;
		public GUIStyle  TetherStyle;
		public Rect ccrect = new Rect(0, 0,92, 92);
		public Rect cyrect = new Rect(0, 0,92, 92);
		public GameObject Dolly;
		/// <summary>
		/// If set, every frame with a cover flag held calls triggerNext on the Dolly's
		/// StopAndPopPath, not just the first frame.
		/// </summary>
		public bool MoveOnCover;
		public float delay = 0.3f;
		private float clickTime;
		
		[NonSerialized]
		public static bool OverCover = false;
		/// <summary>
		/// Holds GUI.tooltip from the last OnGUI: "l" or "r" while the pointer is over a corner
		/// label.
		/// </summary>
		public string hover = "n";
		
		public virtual void  Start ()
		{
		
		// Tag lookups. The Dolly object must carry StopAndPopPath and the MainCamera object a Gun,
		// or later calls through them throw.
		Dolly = GameObject.FindGameObjectWithTag("Dolly");	
		
		Player = GameObject.FindGameObjectWithTag("MainCamera");
		
			// Left and right textures get defaults here. The other slots are filled by Update
			// before the first OnGUI.
			lCover = leftbutton;
			rCover = rightbutton;
		}
		public virtual void  Update ()
		{
			OverCover = false;
			if (GGF.gamePaused ==false)
				{
				// At a "c" waypoint, center cover follows hover rather than a press. OnGUI's "c"
				// branch clears ccoverPressed on each repaint when that button isn't held, so
				// without a press the flag is true only from here until the repaint.
				if (StopAndPopPath.WPtype == "c")
					{
					if (hover == "l")
						{
						ccoverPressed = true;
						((Gun)Player.GetComponent(typeof(Gun))).canFire(false);
						}
					else
						{
						((Gun)Player.GetComponent(typeof(Gun))).canFire(true);
						ccoverPressed = false;
						}
					}
					
			// Any of the l, r, c or w flags counts as cover; q is not checked. Only triggerNext
			// depends on MoveOnCover, and GGF.coverPressed is set true regardless.
			if (rcoverPressed ==true || lcoverPressed == true || ccoverPressed == true || wcoverPressed == true)
					{
				
					if (MoveOnCover == true)
						((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
						GGF.coverPressed = true;
					}
					else
						{
						GGF.coverPressed = false;
						}
					// Every pressed button, left and right included, shows centerbuttondark.
					if (ccoverPressed == true)
						cCover = centerbuttondark;
					else
						cCover = centerbutton;
						
			if(wcoverPressed == true)
				wCover = centerbuttondark;
			else
				wCover = waitbutton;
						
						
					if (lcoverPressed == true)
						lCover = centerbuttondark;
					
					else
						lCover = leftbutton;
						
						
						
			if (qcoverPressed == true)
				qCover = centerbuttondark;
			else
				qCover = centerbutton;					
					

					if (rcoverPressed == true)
						rCover = centerbuttondark;
					else
						rCover = rightbutton;
				}
		// This is not gated by gamePaused. At an "i" waypoint it turns the shaft 15 degrees per
		// second about its own up axis: positive for left, negative for right, cancelling when
		// both are held.
		if (StopAndPopPath.WPtype == "i")
			{
			if(lcoverPressed == true)
			TetherShaft.transform.Rotate(Vector3.up * (Time.deltaTime * 15));
			if(rcoverPressed == true)				
			TetherShaft.transform.Rotate(-(Vector3.up* (Time.deltaTime * 15)));
				
			
			}
			
			
		}

		/// <summary>
		/// Accessors for other scripts to poll the shared flags.
		/// </summary>
		public virtual bool  leftButton ()
		{
			return lcoverPressed;
		}
		public virtual bool  rightButton ()
		{
			return rcoverPressed;
		}
		public virtual bool  inCover ()
		{
			return incover;
		}
		
		public virtual void  OnGUI ()
		{		
		
		if(GGF.gamePaused ==false && GGF.PlayerAlive)
			{
				// Layout uses a virtual GGF.nw by GGF.nh canvas scaled to the screen, so every
				// rect below is in those units.
				float grx = Screen.width / GGF.nw;
				float gry = Screen.height / GGF.nh;
				
				GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(grx, gry, 1));
		
				// Invisible labels over the bottom corners carry the tooltips "l" and "r".
				// GUI.tooltip then names the corner under the pointer, which Update reads through
				// hover.
				GUI.Label (new Rect (0.0f, GGF.nh - 100, 100, 128), new GUIContent ("l", "l"), TetherStyle);
				GUI.Label (new Rect (GGF.nw -100, GGF.nh - 100, 100, 128), new GUIContent ("r", "r"), TetherStyle);
				
				hover = GUI.tooltip;
				
			
				if (StopAndPopPath.WPtype == "l")
					{							
							// RepeatButton reports true on every event while held. The release
							// branch runs only on Repaint, so Layout events, where it returns
							// false, don't clear the flag. Firing is disabled while held and
							// re-enabled on each repaint without a hold.
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(false);
									
								 	lcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(true);
									lcoverPressed = false;							
								}
					GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), lCover,ScaleMode.StretchToFill, true);				
					}
				
				
				if (StopAndPopPath.WPtype == "r")
					{							
							// Mirrors the "l" case on the right edge.
							if(GUI.RepeatButton(new Rect(GGF.nw -100, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(false);
									
								 	rcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(true);
									rcoverPressed = false;							
								}
						GUI.DrawTexture(new Rect(GGF.nw - 100, GGF.nh - 100, 92, 92), rCover,ScaleMode.StretchToFill, true);		
					}
				
				
				if (StopAndPopPath.WPtype == "c")
					{
							// Pressing does nothing here: Update raises ccoverPressed from hover,
							// and this branch only lowers it.
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									ccoverPressed = false;							
								}
						GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), cCover,ScaleMode.StretchToFill, true);				
					}
				
				
				// Right-side button for center cover, with its texture drawn 35 units higher than
				// the others.
				if (StopAndPopPath.WPtype == "x")
					{
							if(GUI.RepeatButton(new Rect(GGF.nw- 100, GGF.nh-100, 100,128), ib2, TetherStyle))										
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(false);
								
								 	ccoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(true);
									ccoverPressed = false;							
								}
						GUI.DrawTexture(new Rect(GGF.nw -100, GGF.nh-135, 92, 92), cCover,ScaleMode.StretchToFill, true);				
					}
				
				// Sets ccoverPressed from a left button without touching the Gun.
				if (StopAndPopPath.WPtype == "q")
					{
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
									ccoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									ccoverPressed = false;							
								}
						GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), qCover,ScaleMode.StretchToFill, true);				
					}
				
				// Wait button. wcoverPressed counts as cover in Update, so with MoveOnCover set it
				// advances the path.
				if (StopAndPopPath.WPtype == "w")
					{
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(false);
									wcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									((Gun)Player.GetComponent(typeof(Gun))).canFire(true);
									wcoverPressed = false;							
								}

						GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), wCover,ScaleMode.StretchToFill, true);				
					}								
				// The "b", "i", "z" and "d" cases each show both corner buttons and set the l and
				// r flags without changing the Gun. At "i" these flags also spin TetherShaft in
				// Update.
				if (StopAndPopPath.WPtype == "b")
					{
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
								 	lcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									lcoverPressed = false;							
								}
					if(GUI.RepeatButton(new Rect(GGF.nw -100, GGF.nh-100, 100, 128), ib2, TetherStyle))									
								{
									rcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									rcoverPressed = false;							
								}							
					GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), lCover,ScaleMode.StretchToFill, true);
					GUI.DrawTexture(new Rect(GGF.nw-100, GGF.nh-100, 92, 92), rCover,ScaleMode.StretchToFill, true);				
					}
				
				if (StopAndPopPath.WPtype == "i")
					{
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
								 	lcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									lcoverPressed = false;							
								}
					if(GUI.RepeatButton(new Rect(GGF.nw -100, GGF.nh-100, 100, 128), ib2, TetherStyle))									
								{
									rcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									rcoverPressed = false;							
								}							
					GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), lCover,ScaleMode.StretchToFill, true);
					GUI.DrawTexture(new Rect(GGF.nw-100, GGF.nh-100, 92, 92), rCover,ScaleMode.StretchToFill, true);				
					}
				if (StopAndPopPath.WPtype == "z")
					{
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 128), ib2, TetherStyle))										
								{
								 	lcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									lcoverPressed = false;							
								}
					if(GUI.RepeatButton(new Rect(GGF.nw -100, GGF.nh-100,100, 128), ib2, TetherStyle))									
								{
									rcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									rcoverPressed = false;							
								}							
					GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), lCover,ScaleMode.StretchToFill, true);
					GUI.DrawTexture(new Rect(GGF.nw-100, GGF.nh-100, 92, 92), rCover,ScaleMode.StretchToFill, true);				
					}
				
				if (StopAndPopPath.WPtype == "d")
					{
							// Same as "b", except the left hit area is 100 tall instead of 128.
							if(GUI.RepeatButton(new Rect(0.0f, GGF.nh-100, 100, 100), ib2, TetherStyle))										
								{
								 	lcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									lcoverPressed = false;							
								}
					if(GUI.RepeatButton(new Rect(GGF.nw -100, GGF.nh-100, 100, 128), ib2, TetherStyle))									
								{
									rcoverPressed = true;
									
								}						
						else if (Event.current.type ==EventType.Repaint) 
								{
									rcoverPressed = false;							
								}							
					GUI.DrawTexture(new Rect(10.0f, GGF.nh-100, 92, 92), lCover,ScaleMode.StretchToFill, true);
					GUI.DrawTexture(new Rect(GGF.nw-100, GGF.nh-100, 92, 92), rCover,ScaleMode.StretchToFill, true);				
					}				
			}		
		}
		
	}
