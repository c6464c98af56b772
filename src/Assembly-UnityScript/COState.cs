/*
 * Eighteen serializable states, 0 to 17, from Draw through shooting, hurt and dying to CoolOff.
 */
using UnityEngine;

[System.Serializable]
internal enum COState
{
	Draw=0,
	Idle=1,
	ShotGirl=2,
	girlisDead=3,
	DoNothing=4,
	ShootWGirl=5,
	ShootNoGirl=6,
	BlindFire=7,
	CrouchedFire=8,
	ShootRelic=9,
	isHurt=10,
	MoveTo=11,
	IsDying=12,
	IsDead=13,
	CutStop=14,
	Spitting=15,
	Hiding=16,
	CoolOff=17,
}
