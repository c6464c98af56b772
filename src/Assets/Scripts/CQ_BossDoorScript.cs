/*
 * Runs a timed boss-door sequence off one clock, lastSpawn, which Update advances by frame time.
 * Each event fires once its threshold is passed and is then guarded by its own one-shot flag: the
 * queen's roar coroutine, then the door-open animation with the second light, then the smoke
 * coming on with the first light off. Once the clock reaches 40 seconds, finished stops all of it.
 * Start has to run first so that the smoke and second light begin hidden and the idle animation is
 * playing.
 */
using UnityEngine;

[System.Serializable]
public class CQ_BossDoorScript : MonoBehaviour
{
	public AudioClip CadaverQueenRoar;
	public GameObject CadaverQueen;
	/// <summary>
	/// These thresholds are seconds on the lastSpawn clock. With the defaults the order is door at
	/// 9, smoke at 11 and roar at 20.
	/// </summary>
	public float InitialDelay = 9;
	public float TurnOnSmoke = 11;
	/// <summary>
	/// With the default of 520 this is never reached, because Update stops counting at 40.
	/// </summary>
	public float TurnOffSmoke = 520;
	public float lastSpawn = 0;
	public float OpeningRoar = 20;
	
	
	public bool finished;
	private bool doorToOpen = true;
	private bool smokeToStart = true;
	private bool roarToPlay = true;
	private bool l2t = true;
	
	public System.Type DoorObject = typeof(GameObject);
	
	public GameObject Light1;
	public  GameObject Light2;
	public GameObject smoke1;
	public  GameObject smoke2;
	public  GameObject smoke3;
	public GameObject smoke4;
	
	
	public virtual void Start () 
	{
		smoke1.GetComponent<Renderer>().enabled = false;
		smoke2.GetComponent<Renderer>().enabled = false;
		smoke3.GetComponent<Renderer>().enabled = false;
		smoke4.GetComponent<Renderer>().enabled = false;
		Light2.GetComponent<Renderer>().enabled = false;
		
		GetComponent<Animation>().Play("idle");
	}
	
	public virtual void CloseDoor()
	{
		GetComponent<Animation>().Play("stage7-door-close");
	}
	public virtual void Update() 
	{
		if(!finished)
		{
			lastSpawn += 1* Time.deltaTime;
			// finished is set here, but the rest of this frame's checks still run. From the next
			// frame the whole block is skipped.
			if(lastSpawn >= 40)
				finished = true;
			
			if(lastSpawn > OpeningRoar && roarToPlay)
			{
				// The coroutine is started on this component, so it runs tied to the door object
				// rather than the queen. It needs a CadaverQueenAI on CadaverQueen.
				StartCoroutine(((CadaverQueenAI)CadaverQueen.GetComponent(typeof(CadaverQueenAI))).opRoar());
				roarToPlay = false;
			}
			if(lastSpawn > InitialDelay && doorToOpen)
			{
				GetComponent<Animation>().Play("stage7-door-open");
				Light2.GetComponent<Renderer>().enabled = true;
				doorToOpen = false;
			}
			if(lastSpawn > TurnOnSmoke)
			{
				if(smokeToStart)
				{
						
					Light1.GetComponent<Renderer>().enabled = false;
					smoke1.GetComponent<Renderer>().enabled = true;
					smoke2.GetComponent<Renderer>().enabled = true;
					smoke3.GetComponent<Renderer>().enabled = true;
					smoke4.GetComponent<Renderer>().enabled = true;
					smokeToStart = false;
				}
				
				// Unlike the other steps this one has no one-shot flag. Once past TurnOffSmoke,
				// the renderers are disabled again on every frame until finished.
				if(lastSpawn > TurnOffSmoke)
				{
					smoke1.GetComponent<Renderer>().enabled = false;
					smoke2.GetComponent<Renderer>().enabled = false;
					smoke3.GetComponent<Renderer>().enabled = false;
					smoke4.GetComponent<Renderer>().enabled = false;
				}
			}
			
		}
	}
	
}
