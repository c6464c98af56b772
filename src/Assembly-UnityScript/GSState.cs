/*
 * Ten serializable states, 0 to 9, from DoNothing and FlyIn to Death.
 */
using UnityEngine;

[System.Serializable]
internal enum GSState
{
	DoNothing=0,
	FlyIn=1,
	ShootRockets=2,
	ShootGuns=3,
	isHurt=4,
	ChargePlayer=5,
	IsDead=6,
	isDying=7,
	FlyOut=8,
	Death=9,
}
