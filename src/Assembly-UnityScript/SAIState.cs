/*
 * Five serializable states, 0 to 4, from DoNothing to Shooting.
 */
using UnityEngine;

[System.Serializable]
internal enum SAIState
{
	DoNothing=0,
	FindCover=1,
	IsDying=2,
	IsDead=3,
	Shooting=4,
}
