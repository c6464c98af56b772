/*
 * Runs a timed tram control-panel puzzle. The camera is locked to a cab view and a 90-second
 * countdown is drawn, while inputs arrive through SetAction as action names that Update turns into
 * coroutines. Progress is gated in order: manual sets SwitchA and starts three markers sliding, pc
 * must catch them one by one to set SwitchB, detach sets SwitchC, and cabindoor moves to the end
 * scene, which hands camera and weapon control back. If the countdown reaches zero first, the
 * player is hurt through playerHitBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class tramcontrolpanel : MonoBehaviour
{
	public GameObject baux;

	public GameObject bhorn;

	public GameObject bmanual;

	public GameObject bcall;

	public GameObject bswitch;

	public GameObject bdetach;

	public GameObject bdoor;

	public GameObject bheadlight;

	public GameObject theadlight;

	public GameObject CabinDoor;

	public GameObject Ol1;

	public GameObject Ol2;

	public GameObject Ol3;

	public Transform LeftPoint;

	public Transform RightPoint;

	public AudioClip goodSfx;

	public AudioClip hornSfx;

	public AudioClip buzzerSfx;

	public AudioClip announcerSfx;

	public AudioClip CallSfx;

	public AudioClip DoorSfx;

	public AudioClip ClearSfx;

	public AudioClip leverSfx;

	/// <summary>
	/// Progress gates set in order by manual, pc and detach; cabindoor checks SwitchA to SwitchC
	/// and clears them if any is missing.
	/// </summary>
	public bool SwitchA;

	public bool SwitchB;

	public bool SwitchC;

	public bool SwitchD;

	public GameObject MainCamera;

	public Transform CamMount1;

	public Transform CamMount2;

	public Transform Target1;

	public Transform Target2;

	public int secs;

	public float timer;

	public int CountDown;

	public GameObject DetachObject;

	/// <summary>
	/// Update does nothing while this is false; endscene clears it once the panel is finished.
	/// </summary>
	public bool isActive;

	/// <summary>
	/// The action chosen by SetAction and started by the next Update; each action coroutine sets it
	/// back to DoNothing.
	/// </summary>
	public TrainState trState;

	/// <summary>
	/// Handshake with Update: Update sets this when it dispatches trState, and each action clears
	/// it when done. Once a later Update sets it again with trState at DoNothing, the panel accepts
	/// SetAction. A running action also leaves it set, so SetAction can cancel that action.
	/// </summary>
	public bool working;

	public GameObject PlayerBox;

	public GameObject Dolly;

	/// <summary>
	/// Which of the markers Ol1, Ol2 and Ol3 pc has caught, in that order; a caught marker stops
	/// moving in Update.
	/// </summary>
	public bool set1;

	public bool set2;

	public bool set3;

	/// <summary>
	/// Current targets of the markers, starting at RightPoint, LeftPoint and RightPoint, and
	/// flipped by swapPositions on arrival.
	/// </summary>
	public Transform Twp1;

	public Transform Twp2;

	public Transform Twp3;

	private int restSeconds;

	private int roundedRestSeconds;

	private int displaySeconds;

	private int displayMinutes;

	public string text;

	/// <summary>
	/// Seconds left on the countdown; CountUp sets it to -1 after it reaches zero so the failure
	/// fires once.
	/// </summary>
	public int csecs;

	/// <summary>
	/// Set by the first manual call, after which later calls skip manual's body.
	/// </summary>
	public bool mantrigger;

	public GameObject press;

	/// <summary>
	/// Set once pc has caught all three markers; later pc calls only free the panel.
	/// </summary>
	public bool settrig;

	public bool Updown;

	public bool hon;

	/// <summary>
	/// 1 pins the camera to CamMount1 and shows the countdown label, 2 pins it to CamMount2 for the
	/// end scene, and 0, set on failure, does neither.
	/// </summary>
	public int CamPos;

	public GameObject AutoDoor;

	public GUIStyle tistyle;

	public GUIStyle tistyle2;

	public float vd1;

	public float vd2;

	public float vd3;

	public tramcontrolpanel()
	{
		CountDown = 5;
		isActive = true;
		csecs = 90;
		Updown = true;
		hon = true;
		CamPos = 1;
	}

	public virtual void Start()
	{
		Twp1 = RightPoint;
		Twp2 = LeftPoint;
		Twp3 = RightPoint;
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		trState = TrainState.DoNothing;
		// Only the manual and headlight indicators start lit; the headlight one matches hon
		// starting true.
		press.GetComponent<Renderer>().enabled = false;
		baux.GetComponent<Renderer>().enabled = false;
		bhorn.GetComponent<Renderer>().enabled = false;
		bmanual.GetComponent<Renderer>().enabled = true;
		bcall.GetComponent<Renderer>().enabled = false;
		bswitch.GetComponent<Renderer>().enabled = false;
		bdetach.GetComponent<Renderer>().enabled = false;
		bdoor.GetComponent<Renderer>().enabled = false;
		bheadlight.GetComponent<Renderer>().enabled = true;
		PlayerBox = GameObject.FindGameObjectWithTag("Player");
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
		// The camera is snapped to the cab view here and kept there by Update while CamPos is 1.
		// The Gun, StopAndPopCam and DollyPopCam on it stay disabled until endscene restores them.
		MainCamera.transform.LookAt(Target1.transform.position);
		MainCamera.transform.position = CamMount1.transform.position;
		((Gun)MainCamera.GetComponent(typeof(Gun))).ToggleOff();
		((StopAndPopCam)MainCamera.GetComponent(typeof(StopAndPopCam))).enabled = false;
		((DollyPopCam)MainCamera.GetComponent(typeof(DollyPopCam))).ByPass(true);
	}

	public virtual void CountUp()
	{
		timer = timer + Time.deltaTime;
		// Each full second of frame time moves secs up and csecs down by one and restarts the
		// timer; time beyond 1 s in that frame is dropped.
		if (!(this.timer < 1f))
		{
			secs++;
			csecs--;
			timer = 0;
		}
		// CamPos 0 hides the label and stops camera pinning, and csecs -1 keeps this from running
		// again.
		if (csecs == 0)
		{
			CamPos = 0;
			GGF.DeathMessage = "Runaway Train Fail.";
			StartCoroutine(((playerHitBox)PlayerBox.GetComponent(typeof(playerHitBox))).playerHurt(0.1f, false, 9));
			csecs = -1;
		}
	}

	public virtual IEnumerator manual()
	{
		if (!mantrigger)
		{
			mantrigger = true;
			// Lights the aux indicator and, after 0.2 s, sets SwitchA, which lets Update start
			// sliding the markers.
			if (!SwitchA && !set1)
			{
				bmanual.GetComponent<Renderer>().enabled = false;
				baux.GetComponent<Renderer>().enabled = true;
				press.GetComponent<Renderer>().enabled = true;
				GetComponent<AudioSource>().PlayOneShot(goodSfx);
				yield return new WaitForSeconds(0.2f);
				SwitchA = true;
			}
			trState = TrainState.DoNothing;
			working = false;
		}
	}

	public virtual IEnumerator pc()
	{
		if (!settrig)
		{
			// Each call tests only the next uncaught marker. A miss on the first marker changes
			// nothing, while a miss on the second or third clears the caught flags back to the
			// first.
			if (!set1 && !set2 && !set3)
			{
				if (((pointBox)Ol1.GetComponent(typeof(pointBox))).isHitting() && !set1)
				{
					set1 = true;
					GetComponent<AudioSource>().PlayOneShot(goodSfx);
				}
			}
			else if (set1 && !set2 && !set3)
			{
				if (((pointBox)Ol2.GetComponent(typeof(pointBox))).isHitting())
				{
					if (!set2)
					{
						set2 = true;
						GetComponent<AudioSource>().PlayOneShot(goodSfx);
					}
				}
				else
				{
					GetComponent<AudioSource>().PlayOneShot(buzzerSfx);
					set1 = false;
					set2 = false;
				}
			}
			else if (set1 && set2 && !set3)
			{
				if (((pointBox)Ol3.GetComponent(typeof(pointBox))).isHitting())
				{
					if (!set3)
					{
						set3 = true;
						GetComponent<AudioSource>().PlayOneShot(goodSfx);
					}
				}
				else
				{
					GetComponent<AudioSource>().PlayOneShot(buzzerSfx);
					set1 = false;
					set2 = false;
					set3 = false;
				}
			}
			// Reached in the same call that catches the third marker. The detach indicator lights,
			// the markers blink in 0.2 s steps for about a second, and SwitchB is set at the end.
			if (set1 && set2 && set3)
			{
				settrig = true;
				press.GetComponent<Renderer>().enabled = false;
				bdetach.GetComponent<Renderer>().enabled = true;
				yield return new WaitForSeconds(0.2f);
				Ol1.GetComponent<Renderer>().enabled = false;
				Ol2.GetComponent<Renderer>().enabled = false;
				Ol3.GetComponent<Renderer>().enabled = false;
				yield return new WaitForSeconds(0.2f);
				Ol1.GetComponent<Renderer>().enabled = true;
				Ol2.GetComponent<Renderer>().enabled = true;
				Ol3.GetComponent<Renderer>().enabled = true;
				yield return new WaitForSeconds(0.2f);
				Ol1.GetComponent<Renderer>().enabled = false;
				Ol2.GetComponent<Renderer>().enabled = false;
				Ol3.GetComponent<Renderer>().enabled = false;
				yield return new WaitForSeconds(0.2f);
				Ol1.GetComponent<Renderer>().enabled = true;
				Ol2.GetComponent<Renderer>().enabled = true;
				Ol3.GetComponent<Renderer>().enabled = true;
				yield return new WaitForSeconds(0.2f);
				Ol1.GetComponent<Renderer>().enabled = false;
				Ol2.GetComponent<Renderer>().enabled = false;
				Ol3.GetComponent<Renderer>().enabled = false;
				GetComponent<AudioSource>().PlayOneShot(goodSfx);
				SwitchB = true;
			}
		}
		trState = TrainState.DoNothing;
		working = false;
	}

	public virtual IEnumerator horn()
	{
		bhorn.GetComponent<Renderer>().enabled = true;
		GetComponent<AudioSource>().PlayOneShot(hornSfx);
		yield return new WaitForSeconds(1.4f);
		bhorn.GetComponent<Renderer>().enabled = false;
		trState = TrainState.DoNothing;
		working = false;
	}

	public virtual void aux()
	{
		trState = TrainState.DoNothing;
		working = false;
	}

	public virtual IEnumerator lever()
	{
		// Toggles between the 'ton' and 'toff' clips and waits for the clip's length before
		// flipping Updown and freeing the panel; only switching off plays leverSfx.
		if (!Updown)
		{
			GetComponent<Animation>().Play("ton");
			yield return new WaitForSeconds(GetComponent<Animation>()["ton"].length);
			Updown = true;
			trState = TrainState.DoNothing;
			working = false;
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(leverSfx);
			GetComponent<Animation>().Play("toff");
			yield return new WaitForSeconds(GetComponent<Animation>()["toff"].length);
			Updown = false;
			trState = TrainState.DoNothing;
			working = false;
		}
	}

	public virtual IEnumerator call()
	{
		bcall.GetComponent<Renderer>().enabled = true;
		GetComponent<AudioSource>().PlayOneShot(announcerSfx);
		yield return new WaitForSeconds(1.4f);
		bcall.GetComponent<Renderer>().enabled = false;
		trState = TrainState.DoNothing;
		working = false;
	}

	public virtual IEnumerator detach()
	{
		// Needs both manual and pc done. It then shows the door indicator and sets SwitchC after
		// 1.2 s; otherwise it only frees the panel.
		if (SwitchA && SwitchB)
		{
			bdetach.GetComponent<Renderer>().enabled = false;
			GetComponent<AudioSource>().PlayOneShot(goodSfx);
			yield return new WaitForSeconds(1.2f);
			bdoor.GetComponent<Renderer>().enabled = true;
			SwitchC = true;
		}
		trState = TrainState.DoNothing;
		working = false;
	}

	public virtual IEnumerator cabindoor()
	{
		// Runs only once all three markers are caught. With every switch set it hands over to
		// EndScene; otherwise it buzzes and clears SwitchA to SwitchC and their indicators,
		// keeping set1 to set3.
		if (set1 && set2 && set3)
		{
			if (SwitchA && SwitchB && SwitchC)
			{
				bdoor.GetComponent<Renderer>().enabled = false;
				GetComponent<AudioSource>().PlayOneShot(goodSfx);
				yield return new WaitForSeconds(0.2f);
				// working is cleared with trState at EndScene, so the next Update starts endscene.
				CamPos = 2;
				trState = TrainState.EndScene;
				working = false;
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(buzzerSfx);
				SwitchA = false;
				baux.GetComponent<Renderer>().enabled = false;
				SwitchB = false;
				bmanual.GetComponent<Renderer>().enabled = true;
				SwitchC = false;
				bdetach.GetComponent<Renderer>().enabled = false;
				bdoor.GetComponent<Renderer>().enabled = false;
				trState = TrainState.DoNothing;
				working = false;
			}
		}
	}

	public virtual void headlight()
	{
		// Toggles the light between intensity 8 and 0 and keeps the indicator in step with hon.
		if (!hon)
		{
			bheadlight.GetComponent<Renderer>().enabled = true;
			GetComponent<AudioSource>().PlayOneShot(goodSfx);
			theadlight.GetComponent<Light>().intensity = 8f;
			hon = true;
		}
		else
		{
			bheadlight.GetComponent<Renderer>().enabled = false;
			GetComponent<AudioSource>().PlayOneShot(goodSfx);
			theadlight.GetComponent<Light>().intensity = 0;
			hon = false;
		}
		trState = TrainState.DoNothing;
		working = false;
	}

	public virtual void SetAction(string Action)
	{
		// An accepted action stops any running coroutine, stores the new state and clears working
		// so the next Update dispatches it. Unknown names still stop the running coroutine but
		// change no state.
		if (!working)
		{
			return;
		}
		StopAllCoroutines();
		Debug.Log("SETTING ACTION! " + Action);
		if (Action == "PC")
		{
			trState = TrainState.Pc;
			working = false;
		}
		if (Action == "Horn")
		{
			trState = TrainState.Horn;
			working = false;
		}
		if (Action == "Aux")
		{
			trState = TrainState.Aux;
			working = false;
		}
		if (Action == "Call")
		{
			trState = TrainState.Call;
			working = false;
		}
		if (Action == "Manual")
		{
			trState = TrainState.Manual;
			working = false;
		}
		if (Action == "Detach")
		{
			trState = TrainState.Detach;
			working = false;
		}
		if (Action == "Lever")
		{
			trState = TrainState.Lever;
			working = false;
		}
		if (Action == "Headlight")
		{
			trState = TrainState.HeadLight;
			working = false;
		}
		if (Action == "CabinDoor")
		{
			trState = TrainState.CabinDoor;
			working = false;
		}
	}

	public virtual IEnumerator endscene()
	{
		// Disables the raycast controller and opens AutoDoor after 0.5 s. After another 0.5 s it
		// re-enables what Start disabled, resets the dolly camera and triggers the next dolly
		// path. Clearing isActive ends all further Update work.
		CamPos = 2;
		((trainraycastcontroller)MainCamera.GetComponent(typeof(trainraycastcontroller))).enabled = false;
		yield return new WaitForSeconds(0.5f);
		((AutomaticDoor)AutoDoor.GetComponent(typeof(AutomaticDoor))).Open();
		yield return new WaitForSeconds(0.5f);
		((Gun)MainCamera.GetComponent(typeof(Gun))).ToggleOn();
		((DollyPopCam)MainCamera.GetComponent(typeof(DollyPopCam))).ByPass(false);
		((StopAndPopCam)MainCamera.GetComponent(typeof(StopAndPopCam))).enabled = true;
		((DollyPopCam)MainCamera.GetComponent(typeof(DollyPopCam))).ResetPosition();
		((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
		isActive = false;
		trState = TrainState.DoNothing;
		working = false;
	}

	public virtual void OnGUI()
	{
		if (CamPos == 1)
		{
			// GUI coordinates are scaled from a GGF.nw by GGF.nh reference layout to the screen,
			// so the label rectangles are given in reference units.
			float num = Screen.width / GGF.nw;
			float num2 = Screen.height / GGF.nh;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(num, num2, 1));
			// The text is drawn twice: first with tistyle2 shifted 2 units right, then with
			// tistyle on top.
			GUI.Label(new Rect(GGF.nw / 2 + 2, 20, 100, 50), text, tistyle2);
			GUI.Label(new Rect(GGF.nw / 2, 20, 100, 50), text, tistyle);
		}
	}

	public virtual Transform swapPositions(Transform Op)
	{
		Debug.Log("old position : " + Op.position);
		// Any point other than RightPoint maps to RightPoint, so each marker bounces between the
		// two ends.
		if (Op == RightPoint)
		{
			Op = LeftPoint;
		}
		else
		{
			Op = RightPoint;
		}
		Debug.Log("new position : " + Op.position);
		return Op;
	}

	public virtual void Update()
	{
		if (isActive)
		{
			if (SwitchA)
			{
				if (!set1)
				{
					// Moves at a fixed speed, because the lerp fraction deltaTime·speed/distance
					// times the distance gives deltaTime·speed: 0.5, 1 and 2 units per second for
					// Ol1, Ol2 and Ol3. With a 0.02 s frame and a distance of 2, Ol1's fraction is
					// 0.005, so it moves 0.01 units. Within 0.01 units, the target flips instead.
					vd1 = Vector3.Distance(Ol1.transform.position, Twp1.position);
					if (!(vd1 <= 0.01f))
					{
						Ol1.transform.position = Vector3.Lerp(Ol1.transform.position, Twp1.position, Time.deltaTime * 0.5f / vd1);
					}
					else
					{
						Debug.Log("swapping posistion");
						Twp1 = swapPositions(Twp1);
					}
				}
				if (!set2)
				{
					vd2 = Vector3.Distance(Ol2.transform.position, Twp2.position);
					if (!(vd2 <= 0.01f))
					{
						Ol2.transform.position = Vector3.Lerp(Ol2.transform.position, Twp2.position, Time.deltaTime * 1f / vd2);
					}
					else
					{
						Debug.Log("swapping posistion");
						Twp2 = swapPositions(Twp2);
					}
				}
				if (!set3)
				{
					vd3 = Vector3.Distance(Ol3.transform.position, Twp3.position);
					if (!(vd3 <= 0.01f))
					{
						Ol3.transform.position = Vector3.Lerp(Ol3.transform.position, Twp3.position, Time.deltaTime * 2f / vd3);
					}
					else
					{
						Debug.Log("swapping posistion");
						Twp3 = swapPositions(Twp3);
					}
				}
			}
			CountUp();
			if (CamPos == 1)
			{
				MainCamera.transform.LookAt(Target1.transform.position);
				MainCamera.transform.position = CamMount1.transform.position;
				// With csecs at 90 the label shows 01:30.
				displaySeconds = csecs % 60;
				displayMinutes = csecs / 60;
				text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
			}
			if (CamPos == 2)
			{
				MainCamera.transform.LookAt(Target2.transform.position);
				MainCamera.transform.position = CamMount2.transform.position;
			}
			// working is set before dispatch so the same state is not started again on the next
			// frame.
			if (!working)
			{
				working = true;
				if (trState == TrainState.Horn)
				{
					StartCoroutine("horn");
				}
				else if (trState == TrainState.Aux)
				{
					StartCoroutine("aux");
				}
				else if (trState == TrainState.Call)
				{
					StartCoroutine("call");
				}
				else if (trState == TrainState.Pc)
				{
					StartCoroutine("pc");
				}
				else if (trState == TrainState.Detach)
				{
					StartCoroutine("detach");
				}
				else if (trState == TrainState.Lever)
				{
					StartCoroutine("lever");
				}
				else if (trState == TrainState.HeadLight)
				{
					StartCoroutine("headlight");
				}
				else if (trState == TrainState.Manual)
				{
					StartCoroutine("manual");
				}
				else if (trState == TrainState.CabinDoor)
				{
					StartCoroutine("cabindoor");
				}
				else if (trState == TrainState.EndScene)
				{
					// Any action still running is stopped before the end scene starts.
					StopAllCoroutines();
					StartCoroutine(endscene());
				}
				else if (trState == TrainState.DoNothing)
				{
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
