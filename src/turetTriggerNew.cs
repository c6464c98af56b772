/*
 * On a Player-tagged entry from pass number triggerOnPass onward, resets the turretSoldier to
 * SpawnPoint, adds HPtoAdd health when addHpOnSpawn is set, and arms deathSwitch; every entry,
 * counted or not, advances currentPass. While armed, Update polls the turret each frame and, once
 * it is no longer alive, advances the dolly's StopAndPopPath a single time and disarms, tying path
 * progress to this spawn.
 */
using UnityEngine;

[System.Serializable]
public class turetTriggerNew : MonoBehaviour {

public bool StartOrEnd = true;
public int triggerOnPass;
public int currentPass;
public GameObject Turret;
public Transform SpawnPoint;
public bool deathSwitch= false;
public GameObject playerDolly;
public bool addHpOnSpawn = false;
public int HPtoAdd = 100;


void Start()
{
 playerDolly = GameObject.FindGameObjectWithTag("Dolly");
}


void Update()
{

if ((currentPass != 0) && (deathSwitch))
{
  if (!(Turret.GetComponent("turretSoldier") as turretSoldier).isAlive())
  {
    (playerDolly.GetComponent("StopAndPopPath") as StopAndPopPath).triggerNext();
     // Disarming keeps the same death from advancing the path again on later frames.
     deathSwitch = false;
  }

}


}


void  OnTriggerEnter (Collider theCollision) {


    if (theCollision.gameObject.tag == "Player")
        if (currentPass >= triggerOnPass)
        {
             (Turret.GetComponent("turretSoldier") as turretSoldier).resetEnemy(0, SpawnPoint);
             deathSwitch = true;

          if (addHpOnSpawn)
          {
             (Turret.GetComponent("turretSoldier") as turretSoldier).addHP(HPtoAdd);
          }

          currentPass++;
            
        }
        else 
            currentPass++;
        

}
}
