/*
 * Internal serializable enum of nine states, Hatch through FindCover, valued zero to eight.
 */
using UnityEngine;

[System.Serializable]
internal enum XBState
{
	Hatch=0,
	Idle=1,
	MoveTo=2,
	Attack=3,
	IsDying=4,
	IsDead=5,
	Donothing=6,
	NewCover=7,
	FindCover=8,
}
