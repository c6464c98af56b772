/*
 * Eight serializable states, numbered 0 to 7, from FindCover to DoNothing.
 */
using UnityEngine;

[System.Serializable]
internal enum AAIState
{
	FindCover=0,
	MoveTo=1,
	InCover=2,
	NewCover=3,
	Shooting=4,
	IsDying=5,
	IsDead=6,
	DoNothing=7,
}
