/*
 * Forwards bullet and player collisions on an armored hitbox to the script on obj and logs each
 * hit; explosive tags get no handling here.
 */
using System;
using UnityEngine;
[Serializable]
public class enemyHitboxArmored : MonoBehaviour
{
    public Transform obj;
    public int deathType = 2;
    public int enemyType = 1;

    public virtual void OnCollisionEnter(Collision theCollision)
    {
        if (theCollision.gameObject.tag == ("PBullet") || theCollision.gameObject.tag == ("Player"))
        {
            Debug.Log("Enemy Hit Registered");
            // Numbering differs from enemyHitbox: here 1 means CADAVERAI and 2 means
            // stationarySoldier, and any other value only logs.
            if (enemyType == 1)
                ((CADAVERAI)(obj.gameObject.GetComponent(typeof(CADAVERAI)))).death(deathType);
            if (enemyType == 2)
            {
                Debug.Log("enemyType registered sending to script");
                ((stationarySoldier)(obj.gameObject.GetComponent(typeof(stationarySoldier)))).death(deathType);
            }
        }
    }
    public virtual void Main()
    {
    }
}
