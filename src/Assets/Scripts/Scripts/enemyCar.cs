/*
 * Moves a car along a path made of the child transforms of wayPointGroup. Start (when moveOnStart
 * is set) or resetWayPoints collects the children, sorts them by name and snaps the car onto the
 * first one. Each frame while MoveMe is true, Update turns the car toward its stored facing and
 * slides it toward TargetWaypoint. On arrival, goToNextWayPoint raises currentPoint and re-aims,
 * and past the last point it clears MoveMe; stop halts movement from outside.
 */
using System;
using UnityEngine;
[Serializable]
public class enemyCar : MonoBehaviour
{
    public bool moveOnStart;
    /// <summary>
    /// Roughly the travel speed in world units per second; see the Lerp step in Update.
    /// </summary>
    public float SpeedBoost = 6.5f;
    public bool MoveMe = true;
    public Transform wayPointGroup;
    public Transform leftPoint;
    public Transform rightPoint;
    public Transform centerPoint;
    private GameObject[] movetoPoints;
    private Transform TargetWaypoint;
    public int currentPoint;
    public float rotationDamping = 5;
    public Quaternion rotation;
    private bool canStop = true;
    /// <summary>
    /// Name of the waypoint the car is currently driving to.
    /// </summary>
    public string stopwaypoint;
    public float bank = 1;
    public Quaternion rot;
    public Vector3 direction;
    public virtual void Start()
    {
        rotation = transform.rotation;
        currentPoint = 0;
        if (moveOnStart)
        {
            movetoPoints = new GameObject[wayPointGroup.GetChildCount()];

            int i = 0;
            foreach (Transform g in wayPointGroup)
            {
                // Keeps the index inside the array, whose size comes from the child count.
                if (i < wayPointGroup.GetChildCount())
                {
                    movetoPoints[i] = g.gameObject;
                    i++;
                }
            }
            // Order comes from names compared as text, not from hierarchy order: "wp10" sorts
            // before "wp2", so names need numbers of equal width.
            Array.Sort(movetoPoints, delegate (GameObject g1, GameObject g2) {
                return string.Compare(g1.name, g2.name);
            });
            TargetWaypoint = movetoPoints[currentPoint].transform;
            // Snaps onto waypoint 0, so the distance is 0 on the first Update and the car advances
            // straight to waypoint 1.
            transform.position = TargetWaypoint.position;
            stopwaypoint = movetoPoints[currentPoint].name;
            direction = TargetWaypoint.transform.position - transform.position;
        }
    }
    public virtual void resetWayPoints(Transform Carpoints)
    {
        // Movement is paused while the arrays are rebuilt and resumed at the end.
        MoveMe = false;
        currentPoint = 0;
        movetoPoints = null;
        wayPointGroup = null;
        movetoPoints = null;
        wayPointGroup = Carpoints;
        movetoPoints = new GameObject[wayPointGroup.GetChildCount()];
        int i = 0;
        foreach (Transform g in wayPointGroup)
        {
            if (i < wayPointGroup.GetChildCount())
            {
                movetoPoints[i] = g.gameObject;
                i++;
            }
        }
        Array.Sort(movetoPoints, delegate (GameObject g1, GameObject g2) {
            return string.Compare(g1.name, g2.name);
        });
        TargetWaypoint = movetoPoints[currentPoint].transform;
        transform.position = TargetWaypoint.position;
        direction = TargetWaypoint.transform.position - transform.position;
        MoveMe = true;
    }
    /// <summary>
    /// Sets the index to point and advances from there, so the car heads for point + 1 from
    /// wherever it stands.
    /// </summary>
    public virtual void SetNextWayPoint(int point)
    {
        currentPoint = point;
        goToNextWayPoint();
    }
    /// <summary>
    /// Teleports onto waypoint point and then targets point + 1. This method and SetNextWayPoint
    /// both need movetoPoints built first, either by Start with moveOnStart or by resetWayPoints.
    /// </summary>
    public virtual void SetWayPoint(int point)
    {
        currentPoint = point;
        rotation = Quaternion.LookRotation(movetoPoints[currentPoint].transform.position - transform.position);
        transform.position = movetoPoints[currentPoint].transform.position;
        goToNextWayPoint();
    }
    public virtual void goToNextWayPoint()
    {
        // Once the index reaches the child count the car stops and TargetWaypoint stays on the
        // last point.
        if (currentPoint < wayPointGroup.GetChildCount())
        {
            currentPoint++;
            if (currentPoint == wayPointGroup.GetChildCount())
            {
                currentPoint = wayPointGroup.GetChildCount();
                MoveMe = false;
            }
            else
            {
                // The facing is computed from the current position toward the new target and is
                // reached gradually by the Slerp in Update.
                rotation = Quaternion.LookRotation(movetoPoints[currentPoint].transform.position - transform.position);
                TargetWaypoint = movetoPoints[currentPoint].transform;
                stopwaypoint = movetoPoints[currentPoint].name;
                direction = TargetWaypoint.transform.position - transform.position;
            }
        }
    }
    public float vdistance;
    public virtual void stop()
    {
        MoveMe = false;
    }
    public virtual void Update()
    {
        if (MoveMe)
        {
            vdistance = Vector3.Distance(transform.position, TargetWaypoint.transform.position);
            if (vdistance > 0)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
                // A t of deltaTime * SpeedBoost / distance makes each step about SpeedBoost *
                // deltaTime long: SpeedBoost 6.5, deltaTime 0.02 and distance 13 give t = 0.01, a
                // step of 0.13. When the distance is shorter than one step, t passes 1 and Lerp
                // clamps it, so the car lands exactly on the waypoint; the distance is then 0 next
                // frame, which triggers the advance.
                transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * (SpeedBoost / vdistance));
            }
            else
                goToNextWayPoint();
        }
    }
    public virtual void Main()
    {
    }
}
