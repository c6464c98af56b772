/*
 * Six serializable states, 0 to 5, with Shooting last after IsDead.
 */
using UnityEngine;

[System.Serializable]
internal enum RocketAIState
{
	DoNothing=0,
	FindCover=1,
	JustShoot=2,
	IsDying=3,
	IsDead=4,
	Shooting=5,
}
