/*
 * Moves the object along one of its own axes for a set time when triggered, then plays an optional
 * end sound once. Trigger maps the MoveDirection string to a MoveTo value. While moving is true,
 * Update calls the matching Move method each frame; each of these adds frame time to lastSpawn and
 * switches to Stop once lastSpawn passes MoveDistance. SetPosition starts a new move in a given
 * direction, and ResetToStart puts back the pose saved in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class moveObject : MonoBehaviour 
{
	public AudioClip EndSfx;
	public bool dontResetPosition = false;
	/// <summary>
	/// This is compared with lastSpawn, which counts seconds, so it acts as a duration. The
	/// distance travelled is about MoveSpeed times it, for example 4 × 0.5 = 2 units.
	/// </summary>
	public float MoveDistance = 0.5f;
	public float lastSpawn = 0;
	public bool AutoMove;
	public string MoveDirection = "Up";
	public float MoveSpeed = 4f;
	
	private Vector3 spawnPos;
	private Quaternion spawnRot;
	public int timeoffset;
	public float savedTime;
	private bool direction = true;
	private bool moving = true;
	public MoveTo moveto;
	
	public Transform MaxDistance;
	public bool movetoZero = true;
	
	private bool played = true;
	
	/// <summary>
	/// Does not reset lastSpawn, so calling this after a finished move stops again on the next
	/// frame. SetPosition does the reset.
	/// </summary>
	public virtual void Trigger() 
	{
		savedTime = Time.time;
		// Clearing played lets the Stop case play EndSfx once when this move ends. An unrecognised
		// direction goes straight to Stop and so plays it on the next frame.
		played = false;
		if(MoveDirection == "Up") moveto = MoveTo.Up;
		else if (MoveDirection == "Down") moveto = MoveTo.Down;
		else if (MoveDirection == "Left") moveto = MoveTo.Left;
		else if (MoveDirection == "Right") moveto = MoveTo.Right;
		else if (MoveDirection == "Forward") moveto = MoveTo.Forward;
		else if (MoveDirection == "Backwards") moveto = MoveTo.Backwards;
		else moveto = MoveTo.Stop;
	}
	public virtual void SetPosition(string moveTo) 
	{
		MoveDirection = moveTo;
		savedTime = Time.time;
		// Zeroed so the new move gets its full MoveDistance of time.
		lastSpawn = 0;
		Trigger();
	}
	public virtual void ResetToStart() 
	{
		// With dontResetPosition set, this call does nothing.
		if(!dontResetPosition)
		{
			moveto = MoveTo.Stop;
			savedTime = Time.time;
			transform.position = spawnPos;
			transform.rotation = spawnRot;
			lastSpawn = 0;
			moving = true;
		}
	}
	public virtual void Start() 
	{
		savedTime = Time.time;
		spawnPos = transform.position;
		spawnRot = transform.rotation;
		moveto = MoveTo.Stop;
		if(AutoMove)
		{
			moving = true;
			Trigger();
		}
	}
	/// <summary>
	/// Pauses Update's movement for timeoffset whole seconds, then resumes.
	/// </summary>
	public virtual IEnumerator wait() 
	{
		moving = false;
		yield return new WaitForSeconds(timeoffset);
		savedTime = Time.time;
		moving = true;
	}
	public virtual void MoveUD(bool dir) 
	{
		lastSpawn += 1*Time.deltaTime;
		if(lastSpawn <= MoveDistance)
		{
			if(dir)
				transform.position = transform.position + (transform.up * MoveSpeed * Time.deltaTime);
			else
				transform.position = transform.position - (transform.up * MoveSpeed * Time.deltaTime);
		}
		else
		{
			moveto = MoveTo.Stop;
		}
		
	}
	public virtual void MoveLR(bool dir) 
	{
		lastSpawn += 1*Time.deltaTime;
		if(lastSpawn <= MoveDistance)
		{
			// true moves along negative transform.right and false along positive.
			if(dir)
				transform.position = transform.position - (transform.right * MoveSpeed * Time.deltaTime);
			else
				transform.position = transform.position + (transform.right * MoveSpeed * Time.deltaTime);
		}
		else
		{
			moveto = MoveTo.Stop;
		}
	}
	public virtual void MoveFB(bool dir) 
	{
		lastSpawn += 1*Time.deltaTime;
		if(lastSpawn <= MoveDistance)
		{
			if(dir)
				transform.position = transform.position + (transform.forward * MoveSpeed * Time.deltaTime);
			else
				transform.position = transform.position - (transform.forward * MoveSpeed * Time.deltaTime);
		}
		else
		{
			moveto = MoveTo.Stop;
		}
	}
	
	public virtual void Update() 
	{
		if(moving)
		{
			switch (moveto)
			{
					case MoveTo.Up:
						MoveUD(true);
					break;
					case MoveTo.Down:
						MoveUD(false);
					break;
					case MoveTo.Left:
						MoveLR(true);
					break;
					case MoveTo.Right:
						MoveLR(false);
					break;
					case MoveTo.Forward:
						MoveFB(true);
					break;
					case MoveTo.Backwards:
						MoveFB(false);
					break;
					// Needs an AudioSource on the same object whenever EndSfx is set.
					case MoveTo.Stop:
						 if(EndSfx)
						{
							if(!played)
							{
								GetComponent<AudioSource>().PlayOneShot(EndSfx);
								played = true;
							}
						}
					break;
			}
		}
	}
}
