/*
 * When a collider tagged Player enters this trigger, plays the optional sound (which needs an
 * AudioSource here), restarts EnemyCar along the children of EnemyPath and, if TurretEnemy is set,
 * resets its turretSoldier.
 */
using System;
using UnityEngine;
[Serializable]
public class enemyCarTrigger : MonoBehaviour
{
    public GameObject EnemyCar;
    public Transform EnemyPath;
    public GameObject TurretEnemy;
    public AudioClip sfx;

    public virtual void OnTriggerEnter(Collider theCollision)
    {
        if (theCollision.gameObject.tag == ("Player"))
        {
            if (sfx)
                GetComponent<AudioSource>().PlayOneShot(sfx);
            ((enemyCar)(EnemyCar.gameObject.GetComponent(typeof(enemyCar)))).resetWayPoints(EnemyPath);
            if (TurretEnemy)
                ((turretSoldier)(TurretEnemy.gameObject.GetComponent(typeof(turretSoldier)))).Reset();
        }
    }

    public virtual void Main()
    {
    }
}
