/*
 * Six serializable states, 0 to 5; IsDead (4) comes before IsDying (5).
 */
using UnityEngine;

[System.Serializable]
internal enum AIState
{
	FindCover=0,
	MoveTo=1,
	InCover=2,
	Shooting=3,
	IsDead=4,
	IsDying=5,
}
