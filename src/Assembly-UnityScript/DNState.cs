/*
 * Nine serializable states, 0 to 8, from Hatch to Attack last.
 */
using UnityEngine;

[System.Serializable]
internal enum DNState
{
	Hatch=0,
	MoveTo=1,
	FindCover=2,
	NewCover=3,
	IsDying=4,
	IsDead=5,
	Donothing=6,
	Idle=7,
	Attack=8,
}
