/*
 * Runs a wave of CADAVERAI enemies once the player enters the trigger: the first entry restarts
 * every enemy, spawns the first batch and calls Countdown every second. Each step spawns more
 * enemies from the reserve in totalDynamic, hands ring points to those alive, and once
 * alivedynamic is zero, the player is alive and the dolly path length is 4, plays the clear sound,
 * advances the StopAndPopPath and sets the checkpoint. Enemy index i is shared across
 * DynamicEnemy, dynamicMovePoints and, when used, AlternativeTargets. While GGF.RELICFIRING is
 * set, Update explodes every live enemy.
 */
using UnityEngine;

[System.Serializable]

public class swarmspawner : MonoBehaviour {

    public Transform[] ringGroups;

   private bool triggered;
   public GameObject Dolly;

   public GameObject clearFlash;
   public AudioClip clearSfx;
   public AudioClip[] spawnSfx;
   private int inPlayD;
   private bool firstSpawnD=true;

   public GameObject PlayerStopScript;

   public int DynamicSeconds = 2;
    public bool isActive = true;

   public int totalDynamic = 4;
   
   public Transform DynamicSpawns;

   public GameObject[] dynamicSpawnPoints;
   public GameObject[] dynamicMovePoints;
   public GameObject[] DynamicPoints;
   public GameObject[] DynamicEnemy;
   public GameObject[] AlternativeTargets;
   public bool UseAltertiveTargets;

   private int CurrentDynamicSpawn;
   public int alivedynamic;
   public int NextCheckPoint;

    public int seconds = 1;


    void Start ()
    {
    // Both Dolly and PlayerStopScript end up pointing to the same Dolly-tagged object.
    Dolly = GameObject.FindGameObjectWithTag("Dolly");
    PlayerStopScript = GameObject.FindGameObjectWithTag("Dolly");
    isActive =true;
    CurrentDynamicSpawn=0;
    }


     public void checkToMove() {
      // All four conditions must hold at once; isActive is then cleared, so a wave advances the
      // path only once.
      if ((alivedynamic == 0 && GGF.PlayerAlive) && (((StopAndPopPath) Dolly.GetComponent("StopAndPopPath")).GetPointLength() == 4)&&(isActive))
        {
    
    
              GetComponent<AudioSource>().PlayOneShot(clearSfx);
               (PlayerStopScript.GetComponent("StopAndPopPath") as StopAndPopPath).triggerNext();
               GGF.CheckPoint =NextCheckPoint;
               isActive=false;
        }
    


    }

    public int totalddead;

    /// <summary>
    /// Adds each dead enemy to totalddead; when the total equals the pool size, ActiveEnemies.count
    /// is reset and isActive is set again.
    /// </summary>
    public void checkSpawner() {

        for (int i = 0; i < DynamicEnemy.Length; i++)
        {
            if (!(DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).isAlive())
               totalddead++;
        }

        Debug.Log ("checking spawn now...");

           Debug.Log ("total cadavers dead =" + totalddead);

        if (totalddead  == DynamicEnemy.Length)
        {
            ActiveEnemies.count=0;
            isActive = true;
        }
        


    }

    /// <summary>
    /// With seconds at 1 and a one-second repeat, each call takes seconds to 0, runs the step and
    /// restores 1, so the step runs every second; a larger starting value only delays the first
    /// step.
    /// </summary>
    public void Countdown()
    {
        // CancelInvoke stops later calls, but this call still goes on to the step below.
        if (!isActive)
           CancelInvoke("Countdown");
        if ((seconds -= 1) <= 0)
          {
                SpawnDynamic();
                checkToMove();
                 switchRings();
                 
                  Debug.Log ("Total Dynamic Alive = " + alivedynamic);
                
                  
                
                  seconds = 1;
          }

    }

   public int ringStats()
   {
    return stat;
   }

    public int[] aliveCadavers;
    public int ac;
    public int a;
    public int stat;

    public Transform getNewRing(int group)
    {
        return ringGroups[group];
    }



    /// <summary>
    /// Counts live enemies, records their indices, then gives the k-th live enemy
    /// dynamicMovePoints[k] and ring index k; with enemies 0 and 2 alive, enemy 0 gets point 0 and
    /// enemy 2 gets point 1.
    /// </summary>
    public void switchRings() {

       ac = 0;
       a =0;

       for (int i = 0; i < DynamicEnemy.Length; i++)
        {
            if ((DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).isAlive())
              ac++;
        }

       aliveCadavers = null;
       aliveCadavers = new int[ac];

       for (int i = 0; i < DynamicEnemy.Length; i++)
       {
            if ((DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).isAlive())
               {
                aliveCadavers[a] = i;
                a++;
               }
       }

       for (int i = 0; i < aliveCadavers.Length; i++)
        {
            (DynamicEnemy[aliveCadavers[i]].GetComponent("CADAVERAI") as CADAVERAI).SetRingPoint(dynamicMovePoints[i],i);
        }

    }

    public void Kill()
    {
        for (int i = 0; i < DynamicEnemy.Length; i++)
        {
           if ((DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).isAlive())
             (DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).explode();
        }

    }



    void OnTriggerEnter(Collider theCollision)
	{

		if(theCollision.gameObject.tag == "Player")
        {

        // triggered is set after this block, so only the first Player entry plays a sound,
        // restarts enemies and starts Countdown.
        if (!triggered)
        {
       int randomClip = Random.Range(0,spawnSfx.Length);
       GetComponent<AudioSource>().PlayOneShot(spawnSfx[randomClip]);


        reStartEnemies();
        InvokeRepeating("Countdown",1f,1f);

        }

            triggered=true;



        }
	



	}

    public void reStartEnemies()
    {


        for (int i = 0; i < DynamicEnemy.Length; i++)
        {
            (DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).reStart();
        }


        // alivedynamic starts at the whole wave size and is reduced batch by batch in SpawnDynamic
        // until it reaches zero.
        alivedynamic = totalDynamic;

        Debug.Log("Total Cadavers Alive = " + alivedynamic);

        SpawnDynamic();

    }


   /// <summary>
   /// Spawns in batches counted by inPlayD. With no batch in play, every enemy that is dead and
   /// canISpawn respawns at the next spawn point while reserve remains; with totalDynamic 4 and
   /// three ready enemies, three spawn, leaving totalDynamic 1 and inPlayD 3.
   /// </summary>
   public void SpawnDynamic()
    {

        if (inPlayD == 0)
        {
            for (int i = 0; i < DynamicEnemy.Length; i++)
            {

                if ((!(DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).isAlive()) && ((DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI)).canISpawn() && (totalDynamic != 0))
                {
                    // Spawn points are used in turn and wrap back to the first after the last.
                    if (CurrentDynamicSpawn == dynamicSpawnPoints.Length)
                        CurrentDynamicSpawn = 0;

                    (DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).reSpawn(dynamicMovePoints[i], dynamicSpawnPoints[CurrentDynamicSpawn].transform, i, this.gameObject);
                   

                   if (UseAltertiveTargets)
                        (DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).SetTarget(AlternativeTargets[i]);
                    CurrentDynamicSpawn++;
                    inPlayD++;
                    totalDynamic--;

                    Debug.Log("Advanced Enemy Spawned");
                    Debug.Log("Advanced Enemies Left to Spawn " + totalDynamic.ToString());
                }
            }
        	
        	
        }
        else 
        {


            // With a batch in play, counts enemies that are dead and spawnable again; when that
            // equals inPlayD while reserve remains, or covers the whole pool, the batch is done.
            // Three in play all dying gives alivedynamic 4 - 3 = 1 and clears inPlayD so the next
            // call spawns again.
            int spawnCountOut = 0;

            for (int i = 0; i < DynamicEnemy.Length; i++)
            {
                if ((!(DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI).isAlive()) && ((DynamicEnemy[i].GetComponent("CADAVERAI") as CADAVERAI)).canISpawn() )
                    spawnCountOut++;
            }



            if ((spawnCountOut == inPlayD) && (totalDynamic!=0))
            {
                alivedynamic = alivedynamic - inPlayD;
                Debug.Log ("Total Dynamic Alive = " + alivedynamic);
                inPlayD=0;
            } 

            else if (spawnCountOut  == DynamicEnemy.Length)
            {
                alivedynamic = alivedynamic - inPlayD;
                Debug.Log ("Total Dynamic Alive = " + alivedynamic);
                inPlayD=0;

            }






            

         }


        }


    void Update()
    {
        // Checked every frame, so enemies that respawn while the relic is still firing are
        // exploded too.
        if (triggered && GGF.RELICFIRING)
            Kill();
    }



}
