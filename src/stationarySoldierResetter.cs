/*
 * When a Player-tagged collider enters, counts the pass and, from pass number triggerOnPass
 * onward, resets the soldier on obj to setPoint, through StaticSoldier.reSpawn if UseStatic is
 * set, else through stationarySoldier.resetEnemy.
 */
using UnityEngine;

[System.Serializable]

public class stationarySoldierResetter : MonoBehaviour {

public Transform obj;
public bool UseStatic;
public Transform setPoint;
public int triggerOnPass;
public int currentPass;


void OnTriggerEnter (Collider theCollision) {


    if (theCollision.gameObject.tag == "Player")
        if (currentPass >= triggerOnPass)
        {
            if (UseStatic)
              (obj.gameObject.GetComponent("StaticSoldier") as StaticSoldier).reSpawn(setPoint);
            else
              (obj.gameObject.GetComponent("stationarySoldier") as stationarySoldier).resetEnemy(setPoint);

            currentPass++;
        } 
        else
           currentPass++;
        

}

}
