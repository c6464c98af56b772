/*
 * Five serializable states, 0 to 4, with Die first at 0.
 */
using UnityEngine;

[System.Serializable]
internal enum GState
{
	Die=0,
	MoveTo=1,
	Type=2,
	DoNothing=3,
	FindCover=4,
}
