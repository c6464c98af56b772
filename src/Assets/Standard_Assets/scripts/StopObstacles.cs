/*
 * On the first Player entry, calls Stop on both the moveSet and the TetherObstacles components of
 * ObstacleScript, so that object must carry both.
 */
using System;
using UnityEngine;

[Serializable]
public class StopObstacles : MonoBehaviour
{
	public GameObject ObstacleScript;

	public bool triggered;

	public StopObstacles()
	{
	}

	public virtual void OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.tag == "Player" && !triggered)
		{
			triggered = true;
			((moveSet)ObstacleScript.GetComponent(typeof(moveSet))).Stop();
			((TetherObstacles)ObstacleScript.GetComponent(typeof(TetherObstacles))).Stop();
		}
	}
}
