/*
 * Runs a timed enemy encounter. When the player enters this trigger, every enemy is reset, the
 * alive counters are loaded from totalStatic and totalDynamic, and a Countdown starts that repeats
 * once per second. On each Countdown pass, SpawnStatic and SpawnDynamic either spawn a wave of
 * dead, respawnable enemies or, once the current wave has died, subtract it from the alive
 * counters. checkToMove then ends the encounter when both alive counters reach zero or when
 * totaltime reaches totalBattlet, and either way it sets GGF.CheckPoint and calls triggerNext on
 * the Dolly's StopAndPopPath. isActive is shared by all of these, and clearing it cancels the
 * Countdown on its next call.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class AdvancedSpawner : MonoBehaviour
{
    public int seconds = 3;
    private bool triggered;
    public GameObject Dolly;
    public GameObject clearFlash;
    public AudioClip clearSfx;
    public AudioClip spawnSfx1;
    /// <summary>
    /// Size of the current static wave; zero lets SpawnStatic spawn the next wave, non-zero makes
    /// it watch for the wave's end.
    /// </summary>
    private int inPlayS;
    private int inPlayD;
    private bool firstSpawnD = true;
    private bool firstSpawnS = true;
    public GameObject PlayerStopScript;
    public int StaticSeconds = 3;
    public int DynamicSeconds = 2;
    public bool isActive = true;
    public int totalStatic = 4;
    public int totalDynamic = 4;
    public Transform DynamicSpawns;
    public GameObject[] dynamicSpawnPoints;
    public GameObject[] dynamicMovePoints;
    public Transform StaticSpawns;
    public GameObject[] StaticPoints;
    public GameObject[] staticSpawnPoints;
    public GameObject[] DynamicPoints;
    public GameObject[] DynamicEnemy;
    public GameObject[] StaticEnemy;
    public bool spawnactive = true;
    public bool StaticSpawnActive = true;
    /// <summary>
    /// Cursor into the spawn-point array, counting down from Length and wrapping back to Length at
    /// zero.
    /// </summary>
    private int CurrentDynamicSpawn;
    private int CurrentStaticSpawn;
    public int NextCheckPoint;
    /// <summary>
    /// Enemies not yet counted dead, including ones not spawned yet; both counters at zero is the
    /// clear condition in checkToMove.
    /// </summary>
    public int alivestatic;
    public int alivedynamic;
    public int totalBattlet = 30;
    /// <summary>
    /// Number of Countdown passes so far, compared against totalBattlet for the timeout.
    /// </summary>
    public int totaltime;

    /// <summary>
    /// Works in two phases keyed on inPlayS. With no wave in play, every static enemy that is dead,
    /// respawnable and within the totalStatic budget is respawned in one call, so a wave holds at
    /// most StaticEnemy.Length enemies. With a wave in play, the method only checks whether the
    /// wave has ended, and the next wave comes one Countdown pass later. Example: totalStatic 4 and
    /// two enemies give a wave of two, which leaves totalStatic at 2.
    /// </summary>
    public virtual void SpawnStatic()
    {
        Debug.Log("Checking To See if Need to Spawn New Static Enemy...");
        
        if (this.inPlayS == 0)
        {
            for (int i = 0; i < StaticEnemy.Length; i++)	
            {
                if (!(((StaticSoldier) (StaticEnemy[i].GetComponent(typeof(StaticSoldier)))).isAlive()) && ((StaticSoldier) (StaticEnemy[i].GetComponent(typeof(StaticSoldier)))).canISpawn() && this.totalStatic != 0)
                {
                    // Points are used from the end of the name-sorted array downward and wrap:
                    // with 3 points the cursor starts at 3 and yields indices 2, 1, 0, then resets
                    // to 3 and yields 2 again.
                    if (this.CurrentStaticSpawn == 0) this.CurrentStaticSpawn = this.staticSpawnPoints.Length;

                    this.CurrentStaticSpawn--;

                    this.totalStatic -= 1;
                    inPlayS += 1;
                    ((StaticSoldier) StaticEnemy[i].GetComponent(typeof(StaticSoldier))).reSpawn(this.staticSpawnPoints[this.CurrentStaticSpawn].transform);
                    Debug.Log("Stationary Enemy Spawned");
                    Debug.Log("Sationary Enemies Left to Spawn " 
		    + this.totalStatic.ToString());
                }
            }
        }
        else
        {
            // The count covers every static enemy that is dead and respawnable, not only the ones
            // spawned in this wave.
            int TotalDeadS = 0;
            for (int i = 0; i < StaticEnemy.Length; i++)
            {
                if (!(((StaticSoldier) (StaticEnemy[i].GetComponent(typeof(StaticSoldier)))).isAlive()) && ((StaticSoldier) (StaticEnemy[i].GetComponent(typeof(StaticSoldier)))).canISpawn())TotalDeadS++;
            }

            // While budget remains, the wave ends when the dead count equals inPlayS, and
            // alivestatic drops by the wave size (4 − 2 = 2). Zeroing inPlayS lets the next call
            // spawn again. Once the budget is spent, the second test waits until every static
            // enemy is dead.
            if (TotalDeadS == this.inPlayS && this.totalStatic != 0)
            {
                this.alivestatic -= this.inPlayS;
                Debug.Log("Total Static Alive = " + this.alivestatic);
                this.inPlayS = 0;
            }
            else if (TotalDeadS == this.StaticEnemy.Length)
            {
                this.alivestatic -= this.inPlayS;
                Debug.Log("Total Static Alive = " + this.alivestatic);
                this.inPlayS = 0;
            }
        }
    }

    /// <summary>
    /// Same two-phase wave logic as SpawnStatic, applied to AdvancedTerroristAI enemies with
    /// inPlayD, totalDynamic and alivedynamic.
    /// </summary>
    public virtual void SpawnDynamic()
    {
        if (this.inPlayD == 0)
        {
            for (int i = 0; i < DynamicEnemy.Length; i++)	
            {

                if(!(((AdvancedTerroristAI) DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI))).isAlive()) && ((AdvancedTerroristAI) (DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI)))).canISpawn() && this.totalDynamic != 0)
                {
                    
                    if (this.CurrentDynamicSpawn == 0) CurrentDynamicSpawn = dynamicSpawnPoints.Length;

                    // The reSpawn call below passes DynamicPoints[i] for enemy i, so DynamicPoints
                    // must be at least as long as DynamicEnemy. Start sorts both arrays by name,
                    // so enemies and points pair up in name order.
                    CurrentDynamicSpawn -=1;

                    ((AdvancedTerroristAI)DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI))).reSpawn((this.DynamicPoints[i]), dynamicSpawnPoints[this.CurrentDynamicSpawn].transform, 1, 1);
                    this.inPlayD += 1;
                    this.totalDynamic -= 1;
                    Debug.Log("Advanced Enemy Spawned");
                    Debug.Log("Advanced Enemies Left to Spawn " 
			    + this.totalDynamic.ToString());
                }
            }
        }
        else
        {
            int TotalDeadD = 0;

            for (int i = 0; i < DynamicEnemy.Length; i++)
            {
                if(!(((AdvancedTerroristAI) DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI))).isAlive()) && ((AdvancedTerroristAI) (DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI)))).canISpawn())TotalDeadD += 1;
            }
                
            if (TotalDeadD == this.inPlayD && this.totalDynamic != 0)
            {
                this.alivedynamic -= this.inPlayD;
                Debug.Log("Total Dynamic Alive = " + this.alivedynamic);
                this.inPlayD = 0;
            }
            else if (TotalDeadD == this.DynamicEnemy.Length)
            {
                this.alivedynamic -= this.inPlayD;
                Debug.Log("Total Dynamic Alive = " + this.alivedynamic);
                this.inPlayD = 0;
            }
        }
    }

    /// <summary>
    /// The clear path needs both alive counters at zero, GGF.PlayerAlive, the Dolly's
    /// StopAndPopPath reporting a point length of 4, and isActive. Clearing isActive there stops
    /// the timeout block below from also firing in the same call.
    /// </summary>
    public virtual void checkToMove()
    {
        if (this.alivestatic + this.alivedynamic == 0 && GGF.PlayerAlive && ((StopAndPopPath)this.Dolly.GetComponent(typeof(StopAndPopPath))).GetPointLength() == 4 && this.isActive)
        {
            this.isActive = false;
            this.GetComponent<AudioSource>().PlayOneShot(clearSfx);
            GGF.CheckPoint = this.NextCheckPoint;
            ((StopAndPopPath)this.Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
        }

	// Timeout path. totaltime counts Countdown passes, so with totalBattlet 30 this fires on the
	// 30th pass: any living enemies are killed and the path advances without the clear sound.
	// Setting totaltime to 999 keeps it past the limit.
	if (this.totaltime >= this.totalBattlet && this.isActive)
	{
		Kill();
            GGF.CheckPoint = this.NextCheckPoint;
            ((StopAndPopPath)this.Dolly.GetComponent(typeof(StopAndPopPath))).triggerNext();
            this.isActive = false;
	    totaltime = 999;
	}
    }

    /// <summary>
    /// Acts only on living enemies: dynamic ones explode and static ones get death(1). The alive
    /// counters are not changed here.
    /// </summary>
    public virtual void Kill()
    {

        for (int i = 0; i < DynamicEnemy.Length; i++)
        {
            if(((AdvancedTerroristAI) DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI))).isAlive()) ((AdvancedTerroristAI) DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI))).explode();
        }

        for (int i = 0; i < StaticEnemy.Length; i++)
        {
            if (((StaticSoldier) StaticEnemy[i].GetComponent(typeof(StaticSoldier))).isAlive()) ((StaticSoldier) StaticEnemy[i].GetComponent(typeof(StaticSoldier))).death(1);
        }
    }

    /// <summary>
    /// Called every second through InvokeRepeating. seconds works as a start delay: with the
    /// default 3, the first pass runs on the third call, and resetting it to 1 makes every later
    /// call run a pass. Once isActive is false, the next call cancels the repeat and returns.
    /// </summary>
    public virtual void Countdown()
    {
        if (!(this.isActive))
        {
            CancelInvoke("Countdown");
            return;
        }
        if ((this.seconds -= 1) <= 0)
        {
		this.totaltime += 1;
                this.SpawnStatic();
                this.SpawnDynamic();
                this.checkToMove();
                Debug.Log("Total Static Alive = " + this.alivestatic + " Total Dynamic Alive = " + this.alivedynamic);
                this.seconds = 1;
        }
    }

    /// <summary>
    /// Fills the spawn-point arrays from the children of StaticSpawns and DynamicSpawns, then sorts
    /// them, DynamicEnemy and DynamicPoints by GameObject name. Spawn order and enemy-to-point
    /// pairing therefore follow names, not hierarchy order. StaticEnemy is not sorted.
    /// </summary>
    public virtual void Start()
    {
        System.Array.Sort(this.DynamicEnemy, delegate (GameObject g1, GameObject g2)
        {
            return System.String.Compare(g1.name, g2.name);
        });
        this.Dolly = GameObject.FindGameObjectWithTag("Dolly");
        this.isActive = true;

        this.staticSpawnPoints = new GameObject[this.StaticSpawns.GetChildCount()];
                
        int count = 0;

        foreach (Transform i in this.StaticSpawns) 
        {
            // The guard keeps writes inside an array sized from the child count.
            if (count < this.StaticSpawns.GetChildCount())  
            {
                this.staticSpawnPoints[count] = i.gameObject;
                count++;
            }
        }

        System.Array.Sort(this.staticSpawnPoints, delegate (GameObject g1, GameObject g2)
        {
            return System.String.Compare(g1.name, g2.name);
        });

        this.dynamicSpawnPoints = new GameObject[this.DynamicSpawns.GetChildCount()];
                
        count = 0;

        foreach (Transform i in this.DynamicSpawns) 
        {
            if (count < this.DynamicSpawns.GetChildCount())  
            {
                this.dynamicSpawnPoints[count] = i.gameObject;
                count++;
            }
        }
 
        System.Array.Sort(this.dynamicSpawnPoints, delegate (GameObject g1, GameObject g2)
        {
            return System.String.Compare(g1.name, g2.name);
        });

        // Starting each cursor at Length makes the first spawn use the last point in name order.
        this.CurrentStaticSpawn = this.staticSpawnPoints.Length;
        this.CurrentDynamicSpawn = this.dynamicSpawnPoints.Length;

        Debug.Log("Adv Spawner count " + this.seconds.ToString());

        System.Array.Sort(this.DynamicPoints, delegate (GameObject g1, GameObject g2)
        {
            return System.String.Compare(g1.name, g2.name);
        });
    }

    /// <summary>
    /// Judges death by isAlive alone, ignoring canISpawn. Only when every enemy of both kinds is
    /// dead does it reset the shared ActiveEnemies.count and set isActive again.
    /// </summary>
    public virtual void checkSpawner()
    {
        int totaldead =0;
        int totalsdead =0;

        for (int i = 0; i < DynamicEnemy.Length; i++)
        {
            if(!(((AdvancedTerroristAI) DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI))).isAlive())) totaldead +=1;
        }

        for (int i = 0; i < StaticEnemy.Length; i++)
        {
            if (!(((StaticSoldier) StaticEnemy[i].GetComponent(typeof(StaticSoldier))).isAlive())) totalsdead +=1;
        }

        Debug.Log("checking spawn now...");
        Debug.Log("total dynamicdead =" + totaldead + "total static dead =" + totalsdead);

        if (totaldead == this.DynamicEnemy.Length && totalsdead == this.StaticEnemy.Length)
        {
            ActiveEnemies.count = 0;
            this.isActive = true;
        } 
    }

    /// <summary>
    /// Resets every enemy, then copies the remaining spawn budgets into the alive counters, so
    /// those counters include enemies not spawned yet. The first waves spawn right away, before
    /// Countdown starts.
    /// </summary>
    public virtual void reStartEnemies()
    {
        for (int i = 0; i < DynamicEnemy.Length; i++)	
        {
            ((AdvancedTerroristAI) DynamicEnemy[i].GetComponent(typeof(AdvancedTerroristAI))).reStart();
        }

        for (int i = 0; i < StaticEnemy.Length; i++)	
        {
            ((StaticSoldier) StaticEnemy[i].GetComponent(typeof(StaticSoldier))).reStart();
        }

        alivestatic = this.totalStatic;
        alivedynamic = this.totalDynamic;
        Debug.Log("Total Static Alive = " + this.alivestatic + " Total Dynamic Alive = " + this.alivedynamic);

        this.SpawnDynamic();
        this.SpawnStatic();
    }

    /// <summary>
    /// GGF.RELICFIRING is a shared flag. Clearing it means this spawner consumes the firing, and
    /// any later check in the same frame sees false.
    /// </summary>
    public virtual void Update()
    {
        if (this.triggered)
            if (GGF.RELICFIRING)
            {
                GGF.RELICFIRING = false;
                this.Kill();
            }
    }

    /// <summary>
    /// Only the first Player contact starts the encounter; triggered blocks repeats and also gates
    /// Update.
    /// </summary>
    public virtual void OnTriggerEnter(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "Player" && !(this.triggered))
        {
            this.triggered = true;
            this.GetComponent<AudioSource>().PlayOneShot(spawnSfx1);
            this.reStartEnemies();
            InvokeRepeating("Countdown", 1f, 1f);
        }
    }

    public virtual void Main()
    {
    }
}
