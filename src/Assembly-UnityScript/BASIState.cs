/*
 * Ten serializable states, 0 to 9, from MoveSpawn, with IsHurt, to DoNothing.
 */
using UnityEngine;

[System.Serializable]
internal enum BASIState
{
	MoveSpawn=0,
	FindCover=1,
	MoveTo=2,
	InCover=3,
	NewCover=4,
	Shooting=5,
	IsHurt=6,
	IsDying=7,
	IsDead=8,
	DoNothing=9,
}
