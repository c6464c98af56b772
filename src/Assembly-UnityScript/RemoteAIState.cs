/*
 * Nine serializable states, 0 to 8, with NewCover last at 8.
 */
using UnityEngine;

[System.Serializable]
internal enum RemoteAIState
{
	FindCover=0,
	MoveTo=1,
	InCover=2,
	Shooting=3,
	IsHurt=4,
	IsDying=5,
	IsDead=6,
	DoNothing=7,
	NewCover=8,
}
