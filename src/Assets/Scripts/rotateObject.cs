/*
 * Triggers a timed move along one of the object's own axes and plays EndSfx once when it ends.
 * Trigger maps the MoveDirection string to a rotateTo value, and Update calls MoveUD, MoveLR or
 * MoveFB each frame until lastSpawn passes MoveDistance. Update only translates. Turning is done
 * separately by the RotateAngle coroutine, which steps the Euler copy curEuler toward a target at
 * speed degrees per second, with rotating blocking a second turn from starting. Start saves the
 * pose for ResetToStart and the Euler angles for RotateAngle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rotateObject : MonoBehaviour 
{
	public AudioClip EndSfx;
	public bool dontResetPosition = false;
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
	public rotateTo rotateto;
	
	public Transform MaxDistance;
	public bool rotatetoZero = true;
	/// <summary>
	/// Degrees per second used by RotateAngle.
	/// </summary>
	public float speed = 90.0f;
	private Vector3 curEuler;
	private Vector3 curAngle;
	private bool rotating;
	private float newAngle = 0;
	
	private bool played = true;
	
	/// <summary>
	/// Only "Up" (the y axis), "Forward" and "Backwards" (the z axis) are handled, and any other
	/// string does nothing. Up and Forward loop only while below the target, so they turn in the
	/// positive direction. Backwards loops while above it, so it needs a negative angle.
	/// </summary>
	public virtual IEnumerator RotateAngle(float angle, string direction)
	{
		newAngle = 0;
		if(direction == "Up")
		{
			if (rotating) yield break;
			rotating = true;
			
			// The target is measured from curAngle, not from curEuler. For example, with
			// curEuler.y at 30, curAngle.y at 0 and angle 90, the target is 90 and the object
			// turns 60 degrees.
			newAngle = curAngle.y + angle;
			
			while (curEuler.y < newAngle)
			{
				// MoveTowards steps at most speed × deltaTime and never passes the target. For
				// example, 90 degrees per second at 60 fps is 1.5 degrees per frame, and the loop
				// ends exactly on newAngle.
				curEuler.y = Mathf.MoveTowards(curEuler.y, newAngle, speed*Time.deltaTime);
				// Writes all three axes from curEuler, so the untouched axes keep the values
				// captured in Start.
				transform.eulerAngles = curEuler;
				yield return null;
			}
		   rotating = false;
		}
		if(direction == "Forward")
		{
			if (rotating) yield break;
			rotating = true;
			
			newAngle = curAngle.z + angle;
			
			while (curEuler.z < newAngle)
			{
				curEuler.z = Mathf.MoveTowards(curEuler.z, newAngle, speed*Time.deltaTime);
				transform.eulerAngles = curEuler;
				yield return null;
			}
		   rotating = false;
		}
		if(direction == "Backwards")
		{
			if (rotating) yield break;
			rotating = true;
			
			newAngle = curAngle.z + angle;
			
			while (curEuler.z > newAngle)
			{
				curEuler.z = Mathf.MoveTowards(curEuler.z, newAngle, speed*Time.deltaTime);
				transform.eulerAngles = curEuler;
				yield return null;
			}
		   rotating = false;
		}
	}
	
	public virtual void Trigger() 
	{
		savedTime = Time.time;
		played = false;
		if(MoveDirection == "Up") rotateto = rotateTo.Up;
		else if (MoveDirection == "Down") rotateto = rotateTo.Down;
		else if (MoveDirection == "Left") rotateto = rotateTo.Left;
		else if (MoveDirection == "Right") rotateto = rotateTo.Right;
		else if (MoveDirection == "Forward") rotateto = rotateTo.Forward;
		else if (MoveDirection == "Backwards") rotateto = rotateTo.Backwards;
		else rotateto = rotateTo.Stop;
	}
	/// <summary>
	/// Zeroing lastSpawn before Trigger gives the new move its full MoveDistance of time.
	/// </summary>
	public virtual void SetPosition(string rotateTo) 
	{
		MoveDirection = rotateTo;
		savedTime = Time.time;
		lastSpawn = 0;
		Trigger();
	}
	/// <summary>
	/// Restores position and rotation but not curEuler, so a later RotateAngle still steps from its
	/// last copy.
	/// </summary>
	public virtual void ResetToStart() 
	{
		if(!dontResetPosition)
		{
			rotateto = rotateTo.Stop;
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
		// The only place where curEuler is read from the transform.
		curEuler = transform.eulerAngles;
		rotateto = rotateTo.Stop;
		if(AutoMove)
		{
			moving = true;
			Trigger();
		}
	}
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
			rotateto = rotateTo.Stop;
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
			rotateto = rotateTo.Stop;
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
			rotateto = rotateTo.Stop;
		}
	}
	
	public virtual void Update() 
	{
		if(moving)
		{
			switch (rotateto)
			{
					case rotateTo.Up:
						MoveUD(true);
					break;
					case rotateTo.Down:
						MoveUD(false);
					break;
					case rotateTo.Left:
						MoveLR(true);
					break;
					case rotateTo.Right:
						MoveLR(false);
					break;
					case rotateTo.Forward:
						MoveFB(true);
					break;
					case rotateTo.Backwards:
						MoveFB(false);
					break;
					// Plays EndSfx once per Trigger. This needs an AudioSource on the same object
					// whenever EndSfx is set.
					case rotateTo.Stop:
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
