/*
 * Relays physical hits on an enemy's hitbox to the AI script on obj, which enemyType picks from
 * eleven script types. Contacts tagged EXPLODER or RBOM lead to explode or death depending on the
 * type, and contacts tagged PBullet, Player, cadaver or BulletX2 lead to death(deathType). A tag
 * matches at most one of the two lists and enemyType holds one value, so each collision makes at
 * most one call.
 */
using System;
using UnityEngine;
[Serializable]
public class enemyHitbox : MonoBehaviour
{
    public Transform obj;
    public int deathType = 2;
    public int enemyType = 1;
    public bool isCadaverHitBox;

    public virtual void Update()
    {
        // Pins the box to (-0.5, 0, 0) in its parent's space every frame, overriding any movement
        // from animation or physics.
        if (isCadaverHitBox)
            transform.localPosition = new Vector3(-0.5f, 0, 0);
    }

    public virtual void OnCollisionEnter(Collision theCollision)
    {
        // For explosive hits most types get explode, but types 2, 5, 6 and 7 get death(deathType)
        // instead.
        if (theCollision.gameObject.tag == ("EXPLODER") || theCollision.gameObject.tag == ("RBOM"))
        {
            // enemyType decides which script obj must carry. If obj lacks that component the cast
            // yields null and the call throws; values outside 1 to 11 do nothing.
            if (enemyType == 1)
                ((AdvancedTerroristAI)(obj.gameObject.GetComponent(typeof(AdvancedTerroristAI)))).explode();
            if (enemyType == 2)
                ((stationarySoldier)(obj.gameObject.GetComponent(typeof(stationarySoldier)))).death(deathType);
            if (enemyType == 3)
                ((StaticSoldier)(obj.gameObject.GetComponent(typeof(StaticSoldier)))).explode();
            if (enemyType == 4)
                ((AdvancedSoldierAI)(obj.gameObject.GetComponent(typeof(AdvancedSoldierAI)))).explode();
            if (enemyType == 5)
                ((RocketSoldier)(obj.gameObject.GetComponent(typeof(RocketSoldier)))).death(deathType);
            if (enemyType == 6)
                ((EliteSoldierAI)(obj.gameObject.GetComponent(typeof(EliteSoldierAI)))).death(deathType);
            if (enemyType == 7)
                ((EliteSoldier)(obj.gameObject.GetComponent(typeof(EliteSoldier)))).death(deathType);
            if (enemyType == 8)
                ((AdvancedSoldierBGAI)(obj.gameObject.GetComponent(typeof(AdvancedSoldierBGAI)))).explode();
            if (enemyType == 9)
                ((remotebotai)(obj.gameObject.GetComponent(typeof(remotebotai)))).explode();
            if (enemyType == 10)
                ((CADAVERAI)(obj.gameObject.GetComponent(typeof(CADAVERAI)))).explode();
            if (enemyType == 11)
                ((flyinglamp)(obj.gameObject.GetComponent(typeof(flyinglamp)))).explode();
        }
        // Bullet, player and cadaver contacts call death(deathType) for every type except 11,
        // which explodes in both lists.
        if (theCollision.gameObject.tag == ("PBullet") || theCollision.gameObject.tag == ("Player") || theCollision.gameObject.tag == ("cadaver") || theCollision.gameObject.tag == ("BulletX2"))
        {
            if (enemyType == 1)

                ((AdvancedTerroristAI)(obj.gameObject.GetComponent(typeof(AdvancedTerroristAI)))).death(deathType);
            if (enemyType == 2)
                ((stationarySoldier)(obj.gameObject.GetComponent(typeof(stationarySoldier)))).death(deathType);
            if (enemyType == 3)
                ((StaticSoldier)(obj.gameObject.GetComponent(typeof(StaticSoldier)))).death(deathType);
            if (enemyType == 4)
                ((AdvancedSoldierAI)(obj.gameObject.GetComponent(typeof(AdvancedSoldierAI)))).death(deathType);
            if (enemyType == 5)
                ((RocketSoldier)(obj.gameObject.GetComponent(typeof(RocketSoldier)))).death(deathType);
            if (enemyType == 6)
                ((EliteSoldierAI)(obj.gameObject.GetComponent(typeof(EliteSoldierAI)))).death(deathType);
            if (enemyType == 7)
                ((EliteSoldier)(obj.gameObject.GetComponent(typeof(EliteSoldier)))).death(deathType);
            if (enemyType == 8)
                ((AdvancedSoldierBGAI)(obj.gameObject.GetComponent(typeof(AdvancedSoldierBGAI)))).death(deathType);
            if (enemyType == 9)
                ((remotebotai)(obj.gameObject.GetComponent(typeof(remotebotai)))).death(deathType);
            if (enemyType == 10)
                ((CADAVERAI)(obj.gameObject.GetComponent(typeof(CADAVERAI)))).death(deathType);
            if (enemyType == 11)
                ((flyinglamp)(obj.gameObject.GetComponent(typeof(flyinglamp)))).explode();
        }
    }

    public virtual void Main()
    {
    }
}
