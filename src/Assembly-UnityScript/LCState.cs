/*
 * Ten serializable states, 0 to 9, from Hatch, with isHurt, to Idle.
 */
using UnityEngine;

[System.Serializable]
internal enum LCState
{
	Hatch=0,
	FindCover=1,
	MoveTo=2,
	Attack=3,
	NewCover=4,
	isHurt=5,
	IsDying=6,
	IsDead=7,
	Donothing=8,
	Idle=9,
}
