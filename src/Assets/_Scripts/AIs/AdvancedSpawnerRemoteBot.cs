/*
 * Runs a remote-bot encounter with the same wave logic as the other spawner, except that every
 * enemy on both sides is a remotebotai. Player contact plays one of three random spawn sounds,
 * resets all bots, sets the alive counters, spawns the first waves and starts a Countdown that
 * repeats once per second. Each pass calls SpawnStatic, SpawnDynamic and checkToMove, and once
 * both alive counters reach zero, checkToMove sets the checkpoint and advances the StopAndPopPath
 * on PlayerStopScript a single time. Nothing is sorted here, so spawn points keep hierarchy order,
 * and there is no timeout.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class AdvancedSpawnerRemoteBot : MonoBehaviour
{
    public int seconds = 3;
    private bool triggered;
    public GameObject Dolly;
    public AudioClip clearSfx;
    public AudioClip spawnSfx1;
    public AudioClip spawnSfx2;
    public AudioClip spawnSfx3;
    /// <summary>
    /// Size of the current static wave; zero means the next SpawnStatic call may spawn.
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
    public GameObject[] Boxes;
    /// <summary>
    /// When set, each dynamic spawn also breaks the box at the same index as the bot.
    /// </summary>
    public bool SpawnInBoxes;
    public bool spawnactive = true;
    public bool StaticSpawnActive = true;
    private int CurrentDynamicSpawn;
    private int CurrentStaticSpawn;
    public int NextCheckPoint;
    /// <summary>
    /// Bots not yet counted dead, including unspawned ones; both counters at zero clear the
    /// encounter.
    /// </summary>
    public int alivestatic;
    public int alivedynamic;
    public int totalBattlet = 20;

    /// <summary>
    /// Works in two phases keyed on inPlayS. With no wave in play, each dead, respawnable static
    /// bot is respawned while totalStatic lasts. Otherwise the method only checks whether the wave
    /// has ended, and the next wave comes one Countdown pass later. Static bots get a path point
    /// here too: StaticPoints[i] goes with StaticEnemy[i], so StaticPoints must be at least as
    /// long.
    /// </summary>
    public virtual void SpawnStatic()
    {
        Debug.Log("Checking To See if Need to Spawn New Static Enemy...");
        
        if (this.inPlayS == 0)
        {
            for (int i = 0; i < StaticEnemy.Length; i++)	
            {
                if (!(((remotebotai) (StaticEnemy[i].GetComponent(typeof(remotebotai)))).isAlive()) && ((remotebotai) (StaticEnemy[i].GetComponent(typeof(remotebotai)))).canISpawn() && this.totalStatic != 0)
                {
                    // The cursor walks backward through staticSpawnPoints and wraps: with 2 points
                    // it starts at 2 and yields indices 1, 0, 1, 0.
                    if (this.CurrentStaticSpawn == 0) this.CurrentStaticSpawn = this.staticSpawnPoints.Length;

                    this.CurrentStaticSpawn--;

                    this.totalStatic -= 1;
                    inPlayS += 1;
                    ((remotebotai)StaticEnemy[i].GetComponent(typeof(remotebotai))).reSpawn((this.StaticPoints[i]), staticSpawnPoints[this.CurrentStaticSpawn].transform, 1, 1);
                    Debug.Log("Stationary Enemy Spawned");
                    Debug.Log("Sationary Enemies Left to Spawn " 
                        + this.totalStatic.ToString());
                }
            }
        }
        else
        {
            int TotalDeadS = 0;
            for (int i = 0; i < StaticEnemy.Length; i++)
            {
                if (!(((remotebotai) (StaticEnemy[i].GetComponent(typeof(remotebotai)))).isAlive()) && ((remotebotai) (StaticEnemy[i].GetComponent(typeof(remotebotai)))).canISpawn())TotalDeadS++;
            }

            // While budget remains, the wave ends once the dead-and-respawnable count equals
            // inPlayS; with the budget spent, the method waits for every static bot instead.
            // Example: alivestatic 4 with a wave of 2 dead becomes 2, and inPlayS returns to 0.
            if (TotalDeadS == this.inPlayS && this.totalStatic != 0)
            {
                this.alivestatic -= this.inPlayS;
                Debug.Log("Total Static Bots Alive = " + this.alivestatic);
                this.inPlayS = 0;
            }
            else if (TotalDeadS == this.StaticEnemy.Length)
            {
                this.alivestatic -= this.inPlayS;
                Debug.Log("Total Static Bots Alive = " + this.alivestatic);
                this.inPlayS = 0;
            }
        }
    }

    /// <summary>
    /// Mirrors SpawnStatic for dynamic bots, using inPlayD, totalDynamic and alivedynamic.
    /// </summary>
    public virtual void SpawnDynamic()
    {
        if (this.inPlayD == 0)
        {
            for (int i = 0; i < DynamicEnemy.Length; i++)	
            {

                if(!(((remotebotai) DynamicEnemy[i].GetComponent(typeof(remotebotai))).isAlive()) && ((remotebotai) (DynamicEnemy[i].GetComponent(typeof(remotebotai)))).canISpawn() && this.totalDynamic != 0)
                {
                    
                    if (this.CurrentDynamicSpawn == 0) CurrentDynamicSpawn = dynamicSpawnPoints.Length;

                    CurrentDynamicSpawn -=1;

                    // Boxes[i] goes with DynamicEnemy[i], so with SpawnInBoxes set, Boxes must be
                    // at least as long as DynamicEnemy. The breakme coroutine runs on this
                    // spawner, so it stops if this GameObject is deactivated or destroyed. The
                    // next line pairs the bot with DynamicPoints[i] in the same way.
                    if (this.SpawnInBoxes) StartCoroutine(((HallowBox) Boxes[i].GetComponent(typeof(HallowBox))).breakme());
                    ((remotebotai)DynamicEnemy[i].GetComponent(typeof(remotebotai))).reSpawn((this.DynamicPoints[i]), dynamicSpawnPoints[this.CurrentDynamicSpawn].transform, 1, 1);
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
                if(!(((remotebotai) DynamicEnemy[i].GetComponent(typeof(remotebotai))).isAlive()) && ((remotebotai) (DynamicEnemy[i].GetComponent(typeof(remotebotai)))).canISpawn())TotalDeadD += 1;
            }
                
            // Same end-of-wave rule as the static side.
            if (TotalDeadD == this.inPlayD && this.totalDynamic != 0)
            {
                this.alivedynamic -= this.inPlayD;
                Debug.Log("Total Dynamic Bots Bots Alive = " + this.alivedynamic);
                this.inPlayD = 0;
            }
            else if (TotalDeadD == this.DynamicEnemy.Length)
            {
                this.alivedynamic -= this.inPlayD;
                Debug.Log("Total Dynamic Bots Alive = " + this.alivedynamic);
                this.inPlayD = 0;
            }
        }
    }

    /// <summary>
    /// GGF.CheckPoint is written on every pass while the clear condition holds, but isActive limits
    /// triggerNext and the clear sound to once. triggerNext is called on PlayerStopScript, which
    /// Start looks up by the same Dolly tag.
    /// </summary>
    public virtual void checkToMove()
    {
        if (this.alivestatic + this.alivedynamic == 0 && GGF.PlayerAlive && ((StopAndPopPath)this.Dolly.GetComponent(typeof(StopAndPopPath))).GetPointLength() == 4)
        {
            GGF.CheckPoint = this.NextCheckPoint;
            if (this.isActive)
            {
                this.isActive = false;
                ((StopAndPopPath)this.PlayerStopScript.GetComponent(typeof(StopAndPopPath))).triggerNext();
                this.GetComponent<AudioSource>().PlayOneShot(clearSfx);
            }
        }
    }

    /// <summary>
    /// With the default seconds of 3, the first pass runs on the third call, three seconds after
    /// contact. Resetting seconds to 1 then makes every call run a pass. A cleared isActive cancels
    /// the repeat on the next call.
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
		this.SpawnStatic();
		this.SpawnDynamic();
		this.checkToMove();
		Debug.Log("Total Static Bots Alive = " + this.alivestatic + " Total Dynamic Bots Alive = " + this.alivedynamic);
		this.seconds = 1;
	}
    }

    /// <summary>
    /// Collects the children of StaticSpawns and DynamicSpawns into the spawn-point arrays in
    /// hierarchy order; the count guard keeps writes inside arrays sized from the child count.
    /// Starting each cursor at Length makes the first spawn use the last child.
    /// </summary>
    public virtual void Start()
    {
        this.Dolly = GameObject.FindGameObjectWithTag("Dolly");
        this.PlayerStopScript = GameObject.FindGameObjectWithTag("Dolly");
        this.isActive = true;
        this.staticSpawnPoints = new GameObject[this.StaticSpawns.GetChildCount()];
        int count = 0;

        foreach (Transform i in this.StaticSpawns) 
        {
            if (count < this.StaticSpawns.GetChildCount())  
            {
                this.staticSpawnPoints[count] = i.gameObject;
                count++;
            }
        }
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
        this.CurrentStaticSpawn = this.staticSpawnPoints.Length;
        this.CurrentDynamicSpawn = this.dynamicSpawnPoints.Length;
    }

    /// <summary>
    /// Judges death by isAlive alone. Only if every bot on both sides is dead is the shared
    /// ActiveEnemies.count reset and isActive set again.
    /// </summary>
    public virtual void checkSpawner()
    {
        int totaldead =0;
        int totalsdead =0;

        for (int i = 0; i < DynamicEnemy.Length; i++)
        {
            if(!(((remotebotai) DynamicEnemy[i].GetComponent(typeof(remotebotai))).isAlive())) totaldead +=1;
        }

        for (int i = 0; i < StaticEnemy.Length; i++)
        {
            if (!(((remotebotai) StaticEnemy[i].GetComponent(typeof(remotebotai))).isAlive())) totalsdead +=1;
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
    /// Copies the remaining spawn budgets into the alive counters, so they also count unspawned
    /// bots. With totalStatic 4 and two static bots, alivestatic starts at 4 and reaches zero only
    /// after two waves have died.
    /// </summary>
    public virtual void reStartEnemies()
    {
        for (int i = 0; i < DynamicEnemy.Length; i++)	
        {
            ((remotebotai) DynamicEnemy[i].GetComponent(typeof(remotebotai))).reStart();
        }

        for (int i = 0; i < StaticEnemy.Length; i++)	
        {
            ((remotebotai) StaticEnemy[i].GetComponent(typeof(remotebotai))).reStart();
        }

        alivestatic = this.totalStatic;
        alivedynamic = this.totalDynamic;
        Debug.Log("Total Static Bots Bots Alive = " + this.alivestatic + " Total Dynamic Bots Alive = " + this.alivedynamic);

        this.SpawnDynamic();
        this.SpawnStatic();
    }

    /// <summary>
    /// Explodes every living bot on both sides. The alive counters are left for later spawn passes
    /// to update.
    /// </summary>
    public virtual void Kill()
    {

        for (int i = 0; i < DynamicEnemy.Length; i++)
        {
            if(((remotebotai) DynamicEnemy[i].GetComponent(typeof(remotebotai))).isAlive()) ((remotebotai) DynamicEnemy[i].GetComponent(typeof(remotebotai))).explode();
        }

        for (int i = 0; i < StaticEnemy.Length; i++)
        {
            if (((remotebotai) StaticEnemy[i].GetComponent(typeof(remotebotai))).isAlive()) ((remotebotai) StaticEnemy[i].GetComponent(typeof(remotebotai))).explode();
        }
    }

    /// <summary>
    /// Once this spawner is triggered, it consumes the shared GGF.RELICFIRING flag by clearing it,
    /// then kills its bots.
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

    public virtual void OnTriggerEnter(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "Player")
        {
            if (!(this.triggered)) 
            {
                // Random.Range with int arguments excludes the upper bound, so tsound is 0, 1 or
                // 2. Values 1 and 2 pick the first two clips, and 0 falls through to spawnSfx3.
                int tsound = UnityEngine.Random.Range(0, 3);

                if (tsound == 1)
                {
                    this.GetComponent<AudioSource>().PlayOneShot(spawnSfx1);
                }
                else if (tsound == 2)
                {
                    this.GetComponent<AudioSource>().PlayOneShot(spawnSfx2);
                }
                else
                {
                    this.GetComponent<AudioSource>().PlayOneShot(spawnSfx3);
                }

                this.reStartEnemies();
                InvokeRepeating("Countdown", 1f, 1f);
            }
            // triggered is set on every Player contact, but the sound, reset and Countdown above
            // run only on the first.
            this.triggered = true;
        }
    }

    public virtual void Main()
    {
    }
}
