/*
 * Nine serializable states, 0 to 8, from Hatch to Idle, Donothing at 7.
 */
using UnityEngine;

[System.Serializable]
internal enum CNState
{
	Hatch=0,
	FindCover=1,
	MoveTo=2,
	Attack=3,
	NewCover=4,
	IsDying=5,
	IsDead=6,
	Donothing=7,
	Idle=8,
}
