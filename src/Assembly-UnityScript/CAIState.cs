/*
 * Eight serializable states, 0 to 7; IsDying (3) precedes NewCover and Shooting.
 */
using UnityEngine;

[System.Serializable]
internal enum CAIState
{
	FindCover=0,
	MoveTo=1,
	InCover=2,
	IsDying=3,
	NewCover=4,
	Shooting=5,
	IsDead=6,
	DoNothing=7,
}
