/*
 * Forwards hits from player bullets or from the player to the object in obj. A boss ship gets
 * Hurt() with no amount, and any other turret gets death(hurtAmount), 45 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class enemyHitboxShipTurret : MonoBehaviour
{

    public Transform obj;
    public int hurtAmount = 45;
    public bool isBossShip;

    public void OnTriggerEnter(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "PBullet" || theCollision.gameObject.tag == "Player")
        {
            if (isBossShip)
            {
                obj.gameObject.GetComponent<DropShipBoss>().Hurt();
            }
            else
            {
                obj.gameObject.GetComponent<dropShipTurret>().death(hurtAmount);
            }
        }
    }
}
