/*
 * Turns on-screen touch or mouse regions into shared static "button held" flags for a stop-and-pop
 * camera and draws their icons. OnGUI reads the pointer each GUI pass and sets the left, right,
 * center and wait flags, choosing which regions are live by the string in StopAndPopPath.WPtype.
 * Update then reads those flags once per frame. It sets incover and GGF.coverPressed, may advance
 * the dolly path, swaps each icon to the dark texture while its flag is held, and on "i" waypoints
 * turns the tether shaft. Because the flags are static, every instance and any other script share
 * one set, and ResetButtons clears them all at once.
 */
using System;
using UnityEngine;

[Serializable]
public class StopAndPopCam : MonoBehaviour
{
    public AudioClip reloadSfx;
    public Texture leftbutton;
    public Texture rightbutton;
    public Texture centerbutton;
    public Texture centerbuttondark;
    public Texture waitbutton;
    public GameObject Player;
    /// <summary>
    /// Icon currently shown for each region; Update swaps these between the normal and dark
    /// textures, and OnGUI only draws them.
    /// </summary>
    private Texture lCover;
    private Texture rCover;
    private Texture cCover;
    private Texture wCover;
    private Texture qCover;
    private Texture Punch;
    private Texture Shoot;
    /// <summary>
    /// Static flags shared by every instance; OnGUI writes the pressed flags and Update derives
    /// incover from them.
    /// </summary>
    [NonSerialized]
    public static bool incover;
    [NonSerialized]
    public static bool lcoverPressed;
    [NonSerialized]
    public static bool ccoverPressed;
    [NonSerialized]
    public static bool rcoverPressed;
    [NonSerialized]
    public static bool coverPressed;
    [NonSerialized]
    public static bool wcoverPressed;
    [NonSerialized]
    public static bool qcoverPressed;
    public int covertick;
    public Texture ib2;
    public GameObject TetherShaft;
    public GameObject TetherShaftObstacles;
    public GUIStyle TetherStyle;
    public Rect ccrect;
    public Rect cyrect;
    public GameObject Dolly;
    public bool MoveOnCover;
    public float delay;
    private float clickTime;
    [NonSerialized]
    public static bool OverCover;
    public string hover;
    public Rect b1;
    public Rect b2;

    /// <summary>
    /// Defaults set here can be overwritten by values serialized in the scene or prefab.
    /// </summary>
    public StopAndPopCam()
    {
        this.ccrect = new Rect(0f, 0f, 92f, 92f);
        this.cyrect = new Rect(0f, 0f, 92f, 92f);
        this.delay = 0.3f;
        this.hover = "n";
    }

    /// <summary>
    /// Only lCover and rCover get a starting texture here; cCover, wCover and qCover stay unset
    /// until the first Update that runs while the game is not paused.
    /// </summary>
    public virtual void Start()
    {
        this.Dolly = GameObject.FindGameObjectWithTag("Dolly");
        this.Player = GameObject.FindGameObjectWithTag("MainCamera");
        this.lCover = this.leftbutton;
        this.rCover = this.rightbutton;
    }

    public virtual void Update()
    {
        if (!GGF.PlayerAlive)
        {
            this.hover = "n";
        }
        // OverCover is cleared every frame and not set anywhere in this class.
        StopAndPopCam.OverCover = false;
        if (!GGF.gamePaused)
        {
            // qcoverPressed is not part of this test, so a held "q" region alone never puts the
            // player in cover.
            if ((StopAndPopCam.rcoverPressed || StopAndPopCam.lcoverPressed || StopAndPopCam.ccoverPressed) || StopAndPopCam.wcoverPressed)
            {
                // triggerNext is called on every frame a flag stays held, not just once per press.
                if (this.MoveOnCover)
                {
                    ((StopAndPopPath) this.Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
                }
                GGF.coverPressed = true;
                StopAndPopCam.incover = true;
            }
            else
            {
                GGF.coverPressed = false;
                StopAndPopCam.incover = false;
            }
            // Each pair below shows the dark icon while its flag is held and the normal icon
            // otherwise; qCover falls back to the center texture rather than a texture of its own.
            if (StopAndPopCam.ccoverPressed)
            {
                this.cCover = this.centerbuttondark;
            }
            else
            {
                this.cCover = this.centerbutton;
            }
            if (StopAndPopCam.wcoverPressed)
            {
                this.wCover = this.centerbuttondark;
            }
            else
            {
                this.wCover = this.waitbutton;
            }
            if (StopAndPopCam.lcoverPressed)
            {
                this.lCover = this.centerbuttondark;
            }
            else
            {
                this.lCover = this.leftbutton;
            }
            if (StopAndPopCam.qcoverPressed)
            {
                this.qCover = this.centerbuttondark;
            }
            else
            {
                this.qCover = this.centerbutton;
            }
            if (StopAndPopCam.rcoverPressed)
            {
                this.rCover = this.centerbuttondark;
            }
            else
            {
                this.rCover = this.rightbutton;
            }
        }
        // This check sits outside the pause test, so the tether keeps turning while paused if a
        // flag is still held.
        if (StopAndPopPath.WPtype == "i")
        {
            if (StopAndPopCam.lcoverPressed)
            {
                // Turns at 15 degrees per second about world up, scaled by frame time; at 60 fps
                // that is about 0.25 degrees per frame. Left turns positive and right turns
                // negative, so holding both cancels out.
                this.TetherShaft.transform.Rotate((UnityEngine.Vector3.up * (UnityEngine.Time.deltaTime * 15)));
            }
            if (StopAndPopCam.rcoverPressed)
            {
                this.TetherShaft.transform.Rotate((-UnityEngine.Vector3.up * (UnityEngine.Time.deltaTime * 15)));
            }
        }
    }

    /// <summary>
    /// These accessors return the shared static state, so every instance gives the same answer.
    /// </summary>
    public virtual bool leftButton()
    {
        return StopAndPopCam.lcoverPressed;
    }

    public virtual bool rightButton()
    {
        return StopAndPopCam.rcoverPressed;
    }

    public virtual bool inCover()
    {
        return StopAndPopCam.incover;
    }

    // Make any held buttons let go
    public virtual void ResetButtons()
    {
        // Clearing hover matters because OnGUI treats a hover of "l" or "r" as a held button;
        // without it a flag could be set again on the next GUI pass.
        this.hover = "n";
        StopAndPopCam.lcoverPressed = false;
        StopAndPopCam.rcoverPressed = false;
        StopAndPopCam.ccoverPressed = false;
        StopAndPopCam.wcoverPressed = false;
        StopAndPopCam.qcoverPressed = false;
        GGF.coverPressed = false;
        StopAndPopCam.incover = false;
    }

    /// <summary>
    /// Runs several times per frame, once for each GUI event such as Layout, input and Repaint.
    /// Nothing is drawn or updated while paused or once the player is dead, so the flags keep their
    /// last values until Update or ResetButtons changes them.
    /// </summary>
    public virtual void OnGUI()
    {
        if ((!GGF.gamePaused && GGF.PlayerAlive))
        {
            // Scales a fixed virtual layout of GGF.nw by GGF.nh units to the real screen. For
            // example a 1920-pixel-wide screen with nw of 960 gives rx of 2, so a rect at x = nw -
            // 100 = 860 lands at pixel 1720.
            float rx = (UnityEngine.Screen.width / GGF.nw);
            float ry = (UnityEngine.Screen.height / GGF.nh);
            GUI.matrix = Matrix4x4.TRS(new UnityEngine.Vector3(0f, 0f, 0f), Quaternion.identity, new UnityEngine.Vector3(rx, ry, 1f));
            // These two invisible buttons are drawn on every pass whatever the waypoint type, so
            // that their "l" and "r" tooltips fill GUI.tooltip whenever the pointer is over a
            // corner.
            GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 128f), new GUIContent("l", "l"), this.TetherStyle);
            GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), new GUIContent("r", "r"), this.TetherStyle);
            // hover becomes "l", "r", or empty when the pointer is over neither corner; the
            // branches below count a matching hover as a press.
            this.hover = GUI.tooltip;
            // b1 and b2 hold the same corner rects as the buttons above and are only read by the
            // "z" branch.
            this.b1 = new Rect(0f, (GGF.nh - 100), 100f, 128f);
            this.b2 = new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f);
            // Each waypoint type below turns on certain corner regions. A region sets its flag
            // while its button is held or the pointer hovers over it, and firing is turned off
            // where the code calls canFire.
            if (StopAndPopPath.WPtype == "l")
            {
                if ((GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "l")))
                {
                    ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(false);
                    StopAndPopCam.lcoverPressed = true;
                }
                else
                {
                    // A flag is only cleared on the Repaint pass, so a false result from another
                    // GUI pass in the same frame does not drop a press that the held button or
                    // hover still shows.
                    if ((Event.current.type == EventType.Repaint))
                    {
                        ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(true);
                        StopAndPopCam.lcoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.lCover, ScaleMode.StretchToFill, true);
            }
            if (StopAndPopPath.WPtype == "r")
            {
                if ((GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "r")))
                {
                    ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(false);
                    StopAndPopCam.rcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(true);
                        StopAndPopCam.rcoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect((GGF.nw - 100), (GGF.nh - 100), 92f, 92f), this.rCover, ScaleMode.StretchToFill, true);
            }
            // A "c" waypoint uses the left corner but sets the center flag and draws the center
            // icon on the left.
            if (StopAndPopPath.WPtype == "c")
            {
                if ((GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "l")))
                {
                    ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(false);
                    StopAndPopCam.ccoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(true);
                        StopAndPopCam.ccoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.cCover, ScaleMode.StretchToFill, true);
            }
            // An "x" waypoint sets the same center flag from the right corner and draws its icon
            // 35 units higher than the other right-side icons.
            if (StopAndPopPath.WPtype == "x")
            {
                if ((GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "r")))
                {
                    ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(false);
                    StopAndPopCam.ccoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(true);
                        StopAndPopCam.ccoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect((GGF.nw - 100), (GGF.nh - 135), 92f, 92f), this.cCover, ScaleMode.StretchToFill, true);
            }
            // A "q" waypoint sets the center flag without touching firing, while it draws qCover,
            // which Update ties to qcoverPressed.
            if (StopAndPopPath.WPtype == "q")
            {
                if ((GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "l")))
                {
                    StopAndPopCam.ccoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        StopAndPopCam.ccoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.qCover, ScaleMode.StretchToFill, true);
            }
            // A "w" waypoint drives the wait flag, which counts toward incover in Update and turns
            // dark while held.
            if (StopAndPopPath.WPtype == "w")
            {
                if ((GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "l")))
                {
                    ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(false);
                    StopAndPopCam.wcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        ((Gun) this.Player.GetComponent(typeof(Gun))).canFire(true);
                        StopAndPopCam.wcoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.wCover, ScaleMode.StretchToFill, true);
            }
            // A "b" waypoint makes both corners live at once without calling canFire, so firing
            // stays in whatever state it was last left.
            if (StopAndPopPath.WPtype == "b")
            {
                if ((GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "l")))
                {
                    StopAndPopCam.lcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        StopAndPopCam.lcoverPressed = false;
                    }
                }
                if ((GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "r")))
                {
                    StopAndPopCam.rcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        StopAndPopCam.rcoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.lCover, ScaleMode.StretchToFill, true);
                GUI.DrawTexture(new Rect((GGF.nw - 100), (GGF.nh - 100), 92f, 92f), this.rCover, ScaleMode.StretchToFill, true);
            }
            // Same wiring as "b"; on "i" waypoints Update also turns TetherShaft while either flag
            // is held.
            if (StopAndPopPath.WPtype == "i")
            {
                if ((GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "l")))
                {
                    StopAndPopCam.lcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        StopAndPopCam.lcoverPressed = false;
                    }
                }
                if ((GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "r")))
                {
                    StopAndPopCam.rcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        StopAndPopCam.rcoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.lCover, ScaleMode.StretchToFill, true);
                GUI.DrawTexture(new Rect((GGF.nw - 100), (GGF.nh - 100), 92f, 92f), this.rCover, ScaleMode.StretchToFill, true);
            }
            // A "z" waypoint needs no click: each flag simply follows whether the pointer is
            // inside b1 or b2. It is set or cleared on every GUI pass, not only on Repaint.
            if (StopAndPopPath.WPtype == "z")
            {
                if (this.b1.Contains(Event.current.mousePosition))
                {
                    StopAndPopCam.lcoverPressed = true;
                }
                else
                {
                    StopAndPopCam.lcoverPressed = false;
                }
                if (this.b2.Contains(Event.current.mousePosition))
                {
                    StopAndPopCam.rcoverPressed = true;
                }
                else
                {
                    StopAndPopCam.rcoverPressed = false;
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.lCover, ScaleMode.StretchToFill, true);
                GUI.DrawTexture(new Rect((GGF.nw - 100), (GGF.nh - 100), 92f, 92f), this.rCover, ScaleMode.StretchToFill, true);
            }
            // A "d" waypoint sets the left flag from the left button, a left hover, or the right
            // corner button, so pressing the right corner sets both flags. The left hit area here
            // is 100 units tall rather than 128.
            if (StopAndPopPath.WPtype == "d")
            {
                if (((GUI.RepeatButton(new Rect(0f, (GGF.nh - 100), 100f, 100f), this.ib2, this.TetherStyle) || (this.hover == "l")) || GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle)))
                {
                    StopAndPopCam.lcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        StopAndPopCam.lcoverPressed = false;
                    }
                }
                if (((GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle) || (this.hover == "r")) || GUI.RepeatButton(new Rect((GGF.nw - 100), (GGF.nh - 100), 100f, 128f), this.ib2, this.TetherStyle)))
                {
                    StopAndPopCam.rcoverPressed = true;
                }
                else
                {
                    if ((Event.current.type == EventType.Repaint))
                    {
                        StopAndPopCam.rcoverPressed = false;
                    }
                }
                GUI.DrawTexture(new Rect(10f, (GGF.nh - 100), 92f, 92f), this.lCover, ScaleMode.StretchToFill, true);
                GUI.DrawTexture(new Rect((GGF.nw - 100), (GGF.nh - 100), 92f, 92f), this.rCover, ScaleMode.StretchToFill, true);
            }
        }
    }
}
