/*
 * Eleven serializable states, 0 to 10, from Hiding to DoNothing.
 */
using UnityEngine;

[System.Serializable]
internal enum CQIState
{
	Hiding=0,
	Idle=1,
	Spitting=2,
	Stinging=3,
	Stomping=4,
	isHurt=5,
	MoveTo=6,
	IsDying=7,
	CoolOff=8,
	IsDead=9,
	DoNothing=10,
}
