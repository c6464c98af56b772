using UnityEngine;

// A moving set (track pieces, obstacles, the ground, a shaft): once triggered it travels along
// MoveDirection at MoveSpeed for MoveDistance, then stops, or starts over from its start when repeating.
[System.Serializable]
public class moveSet : MonoBehaviour
{
	public string MoveDirection = "Forward";
	public float MoveSpeed = 4f;
	public float MoveDistance = 10f;
	public bool AutoMove;
	public bool repeat;

	private Vector3 spawnPos;
	private Quaternion spawnRot;
	private float travelled;
	private bool moving;
	private bool followPlayer;
	private bool useEndY;
	private float endY;
	private GameObject Player;

	public virtual void Start()
	{
		spawnPos = transform.position;
		spawnRot = transform.rotation;
		Player = GameObject.FindGameObjectWithTag("Player");
		if (AutoMove)
			Trigger();
	}

	public virtual void Trigger()
	{
		travelled = 0;
		moving = true;
	}

	public virtual void ResetToStart()
	{
		moving = false;
		travelled = 0;
		transform.position = spawnPos;
		transform.rotation = spawnRot;
	}

	public virtual void ResetAndStop()
	{
		repeat = false;
		ResetToStart();
	}

	public virtual void ResetRepeat()
	{
		ResetToStart();
		repeat = true;
		Trigger();
	}

	public virtual void Stop()
	{
		moving = false;
	}

	// A new way to go: the direction, whether the set keeps up with the player, and the height it stops at.
	public virtual void SetDirection(string direction, bool follow, float newY)
	{
		MoveDirection = direction;
		followPlayer = follow;
		useEndY = true;
		endY = newY;
	}

	public virtual void Update()
	{
		if (!moving)
			return;
		Vector3 way = transform.forward;
		if (MoveDirection == "Up") way = transform.up;
		else if (MoveDirection == "Down") way = -transform.up;
		else if (MoveDirection == "Left") way = -transform.right;
		else if (MoveDirection == "Right") way = transform.right;
		else if (MoveDirection == "Backwards") way = -transform.forward;

		transform.position = transform.position + way * MoveSpeed * Time.deltaTime;
		travelled += MoveSpeed * Time.deltaTime;
		if (followPlayer && Player)
			transform.position = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z);

		bool arrived = useEndY ? (MoveDirection == "Up" ? transform.position.y >= endY : transform.position.y <= endY) : travelled >= MoveDistance;
		if (arrived)
		{
			if (repeat)
			{
				transform.position = spawnPos;
				travelled = 0;
			}
			else
				moving = false;
		}
	}
}
