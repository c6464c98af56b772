/*
 * Defines train states with fixed integer values, marked serializable for Unity to store.
 */
using UnityEngine;

[System.Serializable]
public enum TrainState
{
	Horn=0,
	Aux=1,
	Call=2,
	Detach=3,
	Manual=4,
	Lever=5,
	HeadLight=6,
	Pc=7,
	CabinDoor=8,
	EndScene=9,
	DoNothing = 10
}
