/*
 * Seven serializable values, 0 to 6: six directions, then Stop.
 */
using UnityEngine;

[System.Serializable]
public enum MoveTo
{
	Up=0,
	Down=1,
	Left=2,
	Right=3,
	Forward=4,
	Backwards=5,
	Stop=6
}
