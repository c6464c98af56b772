/*
 * Drives an object along the children of wayPointGroup in child order. Start copies the children
 * into an array and places the object on the waypoint at currentPoint. Each Update then moves the
 * position toward the current target and turns toward a stored look rotation. On exact arrival,
 * goToNextWayPoint advances the index, aims past the new target and sets GGF.PlayerSpeed from the
 * new target's name. The smooth-curve helpers build points and tangents along chained quadratic
 * Bezier pieces from a point array passed to them.
 */
using System;
using UnityEngine;

[Serializable]
public class moveCarJavascript : MonoBehaviour
{
	public int SpeedBoost = 4;

	public bool MoveMe = true;

	public Transform wayPointGroup;

	public Transform leftPoint;

	public Transform rightPoint;

	public Transform centerPoint;

	/// <summary>
	/// Waypoint objects in child order. Start fills this array, so it must run before any other
	/// method that indexes it.
	/// </summary>
	private GameObject[] movetoPoints;

	private Transform TargetWaypoint;

	/// <summary>
	/// Index of the target waypoint. Once the route is finished it equals the child count, and
	/// further advancing does nothing.
	/// </summary>
	public int currentPoint;

	public float rotationDamping = 5f;

	public Quaternion rotation;

	private bool canStop = true;

	public string stopwaypoint;

	public float bank = 1f;

	public Quaternion rot;

	public Vector3 direction;

	private float leftbank;

	private float rightbank;

	private float leanAmount = 1f;

	public float vdistance;

	public float randombump;

	public virtual void Start()
	{
		rotation = transform.rotation;
		movetoPoints = new GameObject[wayPointGroup.GetChildCount()];
		int num = 0;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(wayPointGroup);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			if (num < wayPointGroup.GetChildCount())
			{
				movetoPoints[num] = child.gameObject;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				num++;
			}
		}
		// Placing the object on its start waypoint makes the first Update measure a distance of
		// zero, so that frame advances to the next waypoint.
		TargetWaypoint = movetoPoints[currentPoint].transform;
		transform.position = TargetWaypoint.position;
		stopwaypoint = movetoPoints[currentPoint].name;
		direction = TargetWaypoint.transform.position - transform.position;
	}

	public virtual void SetNextWayPoint(int point)
	{
		currentPoint = point;
		goToNextWayPoint();
	}

	public virtual void SetWayPoint(int point)
	{
		currentPoint = point;
		// Needs point + 1 to be a valid index. It aims from the current spot, then teleports onto
		// waypoint point and targets point + 1.
		rotation = Quaternion.LookRotation(movetoPoints[currentPoint + 1].transform.position - transform.position);
		transform.position = movetoPoints[currentPoint].transform.position;
		goToNextWayPoint();
	}

	public virtual void goToNextWayPoint()
	{
		if (currentPoint < wayPointGroup.GetChildCount())
		{
			currentPoint++;
			// Past the last waypoint the target stays unchanged, so Update keeps finding zero
			// distance and calling here with no effect.
			if (currentPoint == wayPointGroup.GetChildCount())
			{
				currentPoint = wayPointGroup.GetChildCount();
				return;
			}
			// Faces the waypoint after the target, clamped to the last index. For example, with 5
			// waypoints and target 4 it faces index 4.
			rotation = Quaternion.LookRotation(movetoPoints[Math.Min(currentPoint + 1, movetoPoints.Length - 1)].transform.position - transform.position);
			TargetWaypoint = movetoPoints[currentPoint].transform;
			stopwaypoint = movetoPoints[currentPoint].name;
			direction = TargetWaypoint.transform.position - transform.position;
			if (stopwaypoint.Length == 4)
			{
				canStop = false;
				GGF.PlayerSpeed = 9;
			}
			else
			{
				canStop = true;
				GGF.PlayerSpeed = 5;
			}
		}
	}

	public virtual Vector3 SmoothCurvePos(Vector3[] pts, float pm)
	{
		// With 4 points and pm 0.6, f is 2.4, so the piece is 2 and t is 0.4. That piece curves
		// from the midpoint of pts[1] and pts[2] to the midpoint of pts[2] and pts[3], bent by
		// pts[2]. A pm of 1 gives piece 3 with t 1, which is pts[3]. At least two points are
		// needed.
		float f = pm * pts.Length;
		int num = Mathf.Clamp(Mathf.FloorToInt(f), 0, pts.Length - 1);
		float t = f - num;
		Vector3 start = default(Vector3);
		Vector3 end = default(Vector3);
		Vector3 control = default(Vector3);
		if (num == 0)
		{
			start = pts[0];
			end = (pts[1] + pts[0]) * 0.5f;
			return Vector3.Lerp(start, end, t);
		}
		if (num == pts.Length - 1)
		{
			int num2 = pts.Length - 1;
			start = (pts[num2 - 1] + pts[num2]) * 0.5f;
			end = pts[num2];
			return Vector3.Lerp(start, end, t);
		}
		start = (pts[num - 1] + pts[num]) * 0.5f;
		end = (pts[num + 1] + pts[num]) * 0.5f;
		control = pts[num];
		return BezInterp(start, end, control, t);
	}

	public virtual Vector3 SmoothCurveDirection(Vector3[] pts, float pm)
	{
		float f = pm * pts.Length;
		int num = Mathf.Clamp(Mathf.FloorToInt(f), 0, pts.Length - 1);
		float t = f - num;
		Vector3 start = default(Vector3);
		Vector3 end = default(Vector3);
		Vector3 control = default(Vector3);
		if (num == 0)
		{
			start = pts[0];
			end = (pts[1] + pts[0]) * 0.5f;
			// The end pieces are straight, so their direction is the same for every t and is not
			// normalised.
			return end - start;
		}
		if (num == pts.Length - 1)
		{
			int num2 = pts.Length - 1;
			start = (pts[num2 - 1] + pts[num2]) * 0.5f;
			end = pts[num2];
			return end - start;
		}
		start = (pts[num - 1] + pts[num]) * 0.5f;
		end = (pts[num + 1] + pts[num]) * 0.5f;
		control = pts[num];
		return BezDirection(start, end, control, t);
	}

	public virtual Vector3 BezInterp(Vector3 st, Vector3 en, Vector3 ctrl, float t)
	{
		float num = 1f - t;
		return num * num * st + 2f * num * t * ctrl + t * t * en;
	}

	public virtual Vector3 BezDirection(Vector3 st, Vector3 en, Vector3 ctrl, float t)
	{
		// Derivative of BezInterp's quadratic, expanded from 2(1-t)(ctrl-st) + 2t(en-ctrl).
		return (2f * st - 4f * ctrl + 2f * en) * t + 2f * ctrl - 2f * st;
	}

	public virtual void Update()
	{
		if (GGF.dying || !MoveMe)
		{
			return;
		}
		vdistance = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
		if (vdistance != 0f)
		{
			randombump = UnityEngine.Random.Range(-0.02f, 0.02f);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
			float num = transform.position.y + randombump;
			Vector3 position = transform.position;
			position.y = num;
			transform.position = position;
			// Dividing by the distance makes each step (PlayerSpeed + SpeedBoost) units per
			// second, e.g. 5 + 4 at 0.02 s per frame moves 0.18. When the step exceeds the
			// remaining distance, Lerp clamps to 1 and lands exactly on the target.
			transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * (GGF.PlayerSpeed + SpeedBoost) / vdistance);
		}
		else
		{
			goToNextWayPoint();
		}
	}

	public virtual void Main()
	{
	}
}
