/*
 * Reacts to trigger contact, so its collider must be a trigger. When a bullet or the player enters
 * and the turretSoldier on obj is still alive, it deals hurtAmount damage through that soldier's
 * death method.
 */
using System;
using UnityEngine;
[Serializable]
public class enemyHitboxTurret : MonoBehaviour
{
    public GameObject obj;
    public int hurtAmount = 45;

    public virtual void OnTriggerEnter(Collider theCollision)
    {
        if ((theCollision.gameObject.tag == ("PBullet")) || (theCollision.gameObject.tag == ("Player")))
            if (((turretSoldier)(obj.gameObject.GetComponent(typeof(turretSoldier)))).isAlive())
                ((turretSoldier)(obj.gameObject.GetComponent(typeof(turretSoldier)))).death(hurtAmount);
    }

    public virtual void Main()
    {
    }
}
