/*
 * Internal serializable enum of thirteen states with explicit values running zero through twelve.
 */
using UnityEngine;

[System.Serializable]
internal enum XIState
{
	FindCover=0,
	Shooting=1,
	DriveAttack=2,
	StopAttack=3,
	Peek=4,
	MakeDecision=5,
	DoNothing=6,
	IsDead=7,
	IsHurt=8,
	IsDying=9,
	Deploy=10,
	MoveTo=11,
	MoveSpawn=12,
}
