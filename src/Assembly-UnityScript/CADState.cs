/*
 * Twelve serializable states, 0 to 11, from MoveSpawn through rings to Dodge.
 */
using UnityEngine;

[System.Serializable]
internal enum CADState
{
	MoveSpawn=0,
	MoveTo=1,
	MakeDecision=2,
	NewRing=3,
	GoToRing=4,
	Attack=5,
	IsHurt=6,
	IsDying=7,
	IsDead=8,
	DoNothing=9,
	Restart=10,
	Dodge=11,
}
