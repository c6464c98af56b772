/*
 * Runs a timed enemy encounter. Five arrays of pre-placed enemies (three static pools and two
 * dynamic pools) are respawned in batches at spawn points until each pool's quota is used up and
 * its last batch is finished, or until a time limit passes. A player entering the trigger (after a
 * delay), or a call to RemoteTrigger, resets every pool and starts Countdown on a one-second
 * repeat; each pass runs the five spawn methods and then checkToMove. The spawn methods keep
 * per-pool counters: remaining quota (total*), current batch size (inPlay*), enemies left to
 * defeat (alive*) and a rotating spawn point index. When the alive counts all reach zero, or after
 * totalBattlet passes, the component writes the next checkpoint, advances the Dolly path unless
 * ChainGunSequence is set, and clears isActive so Countdown cancels itself.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AdvancedSpawnerTether : MonoBehaviour
{
    private bool spawnactive = true;

    /// <summary>
    /// Ticks left before the next spawn pass. Countdown decrements it each call and sets it to 1
    /// after a pass, so only the first pass waits longer. With the default 3 and a zero invoke
    /// delay, calls at 0s, 1s and 2s bring it to 0, and the first pass runs on the third call.
    /// </summary>
    public int seconds = 3;

    /// <summary>
    /// Number of spawn passes run so far; checkToMove compares it with totalBattlet to detect the
    /// time limit.
    /// </summary>
    public int totaltime;

    /// <summary>
    /// Set once the encounter has been started by the player trigger or by RemoteTrigger. It blocks
    /// a second trigger start and enables Update's reaction to GGF.RELICFIRING.
    /// </summary>
    private bool triggered;

    /// <summary>
    /// Size of the static pool's current batch, meaning how many enemies the last spawning call of
    /// SpawnStatic respawned. While it is nonzero, SpawnStatic only checks whether that batch is
    /// finished. The other inPlay fields do the same for their pools.
    /// </summary>
    private int inPlayS = 0;

    private int inPlayS2 = 0;

    private int inPlayS3 = 0;

    private int inPlayD = 0;

    private int inPlayD2 = 0;

    private bool firstSpawnD = true;

    private bool firstSpawnS = true;

    public int StaticSeconds = 1;

    public int StaticSeconds2 = 1;

    public int StaticSeconds3 = 1;

    public int DynamicSeconds = 1;

    public int DynamicSeconds2 = 1;

    /// <summary>
    /// Countdown keeps repeating only while this is true and cancels itself once it is cleared. It
    /// also makes checkToMove's clear and timeout actions run at most once per run.
    /// </summary>
    private bool isActive = true;

    /// <summary>
    /// Remaining spawn quota of the first static pool; each respawn decrements it, and no respawns
    /// happen at zero. The other total fields work the same way for their pools.
    /// </summary>
    public int totalStatic = 1;

    public int totalStatic2 = 1;

    public int totalStatic3 = 1;

    public int totalDynamic = 1;

    public int totalDynamic2 = 1;

    /// <summary>
    /// Quotas captured in Start, so that RemoteTrigger can restore the totals after a run has used
    /// them up.
    /// </summary>
    private int originalStatic;

    private int originalStatic2;

    private int originalStatic3;

    private int originalDynamic;

    private int originalDynamic2;

    private Transform DynamicSpawns;

    private Transform DynamicSpawns2;

    /// <summary>
    /// Spawn points are cycled in array order. dynamicCoverPoints is indexed by enemy slot instead,
    /// so it needs at least as many entries as DynamicEnemy.
    /// </summary>
    public GameObject[] dynamicSpawnPoints;

    public GameObject[] dynamicCoverPoints;

    public GameObject[] dynamicSpawnPoints2;

    public GameObject[] dynamicCoverPoints2;

    public Transform StaticSpawns;

    private GameObject[] StaticPoints;

    public Transform StaticSpawns2;

    private GameObject[] StaticPoints2;

    public Transform StaticSpawns3;

    private GameObject[] StaticPoints3;

    /// <summary>
    /// Children of StaticSpawns, sorted by name in Start; SpawnStatic indexes into this array.
    /// </summary>
    private GameObject[] staticSpawnPoints;

    private GameObject[] staticSpawnPoints2;

    private GameObject[] staticSpawnPoints3;

    public GameObject[] DynamicEnemy;

    public GameObject[] DynamicEnemy2;

    public GameObject[] StaticEnemy;

    private bool StaticSpawnActive = true;

    public GameObject[] StaticEnemy2;

    private bool StaticSpawnActive2 = true;

    public GameObject[] StaticEnemy3;

    private bool StaticSpawnActive3 = true;

    /// <summary>
    /// Next index into dynamicSpawnPoints; it counts up and wraps to 0.
    /// </summary>
    private int CurrentDynamicSpawn;

    private int CurrentDynamicSpawn2;

    /// <summary>
    /// Index of the static spawn point used last; it counts down from the array length and wraps
    /// back to the length at zero.
    /// </summary>
    private int CurrentStaticSpawn;

    private int CurrentStaticSpawn2;

    private int CurrentStaticSpawn3;

    /// <summary>
    /// Value written to GGF.CheckPoint when the encounter ends, either by being cleared or by
    /// timing out.
    /// </summary>
    public int NextCheckPoint;

    /// <summary>
    /// Enemies of this pool still to be defeated. reStartEnemies sets it to the quota, and each
    /// finished batch subtracts its size. checkToMove ends the encounter when all five alive
    /// counters sum to zero.
    /// </summary>
    public int alivestatic;

    public int alivestatic2;

    public int alivestatic3;

    public int alivedynamic;

    public int alivedynamic2;

    /// <summary>
    /// Used by SpawnStatic3 when ShootAtAltTarget is set, indexed by enemy slot, so it needs at
    /// least as many entries as StaticEnemy3.
    /// </summary>
    public GameObject[] AltTargets;

    public bool ShootAtAltTarget;

    /// <summary>
    /// When set, respawned dynamic enemies are given Girl as their target, and the end of the
    /// encounter does not advance the Dolly path.
    /// </summary>
    public bool ChainGunSequence;

    public GameObject Girl;

    /// <summary>
    /// Number of spawn passes (one per second after the first) after which checkToMove kills the
    /// remaining enemies and ends the encounter.
    /// </summary>
    public int totalBattlet = 28;

    public GameObject Dolly;

    /// <summary>
    /// Set true by RemoteTrigger; cleared by checkToMove when the alive counts reach zero or time
    /// runs out.
    /// </summary>
    public bool running;

    public GameObject clearFlash;
    public AudioClip clearSfx;
    /// <summary>
    /// One clip is picked at random each time the encounter starts, so the array must not be empty
    /// or the index goes out of range.
    /// </summary>
    public AudioClip[] spawnSfx;

    public virtual void Start()
    {
        // The starting quotas are stored before any run decrements the totals.
        originalStatic = totalStatic;
        originalStatic2 = totalStatic2;
        originalStatic3 = totalStatic3;
        originalDynamic = totalDynamic;
        originalDynamic2 = totalDynamic2;
        // checkToMove needs this tagged object's StopAndPopPath, so the lookup has to succeed
        // before the first pass.
        Dolly = GameObject.FindGameObjectWithTag("Dolly");
        isActive = true;
        // The array is sized by the child count, and the index guard below keeps extra enumerated
        // items from overflowing it.
        staticSpawnPoints = new GameObject[StaticSpawns.GetChildCount()];
        // Walks the transform's children through the UnityScript runtime helpers, coercing each
        // item to Transform.
        IEnumerator _enumerator = UnityRuntimeServices.GetEnumerator(StaticSpawns);
        Transform spawn;
        object current;
        int i = 0;

        while (_enumerator.MoveNext())
        {
            current = _enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            spawn = (Transform)current;
            if (i < StaticSpawns.GetChildCount())
            {
                staticSpawnPoints[i] = spawn.gameObject;
                UnityRuntimeServices.Update(_enumerator, spawn);
                i++;
            }
        }

        // Sorting makes the spawn order follow child names instead of hierarchy order.
        // string.Compare compares character by character, so "Spawn10" sorts before "Spawn2".
        System.Array.Sort(staticSpawnPoints, SortArrayObjectByName);

        staticSpawnPoints2 = new GameObject[StaticSpawns2.GetChildCount()];
        _enumerator = UnityRuntimeServices.GetEnumerator(StaticSpawns2);
        int _i = 0;

        while (_enumerator.MoveNext())
        {
            current = _enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            spawn = (Transform)current;
            if (_i < StaticSpawns2.GetChildCount())
            {
                staticSpawnPoints2[_i] = spawn.gameObject;
                UnityRuntimeServices.Update(_enumerator, spawn);
                _i++;
            }
        }

        System.Array.Sort(staticSpawnPoints2, SortArrayObjectByName2);

        staticSpawnPoints3 = new GameObject[StaticSpawns3.GetChildCount()];
        _enumerator = UnityRuntimeServices.GetEnumerator(StaticSpawns3);
        int ii = 0;

        while (_enumerator.MoveNext())
        {
            current = _enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            spawn = (Transform)current;
            if (ii < StaticSpawns3.GetChildCount())
            {
                staticSpawnPoints3[ii] = spawn.gameObject;
                UnityRuntimeServices.Update(_enumerator, spawn);
                ii++;
            }
        }

        System.Array.Sort(staticSpawnPoints3, SortArrayObjectByName3);

        // Static indices start at the length because SpawnStatic decrements before indexing. With
        // 3 points, the first respawns use 2, 1, 0, and the next one wraps to 2.
        CurrentStaticSpawn = staticSpawnPoints.Length;
        CurrentStaticSpawn2 = staticSpawnPoints2.Length;
        CurrentStaticSpawn3 = staticSpawnPoints3.Length;

        CurrentDynamicSpawn = 0;
        CurrentDynamicSpawn2 = 0;
    }

    /// <summary>
    /// With no batch in play, every pool enemy that is dead and reports canISpawn is respawned at
    /// the next static point while quota remains, and each one joins the batch. With a batch in
    /// play, it counts the dead, spawnable enemies across the whole pool, including any that were
    /// never spawned. If that count equals the batch size while quota remains, or equals the pool
    /// size, the batch is finished: its size is taken off alivestatic, and the next call starts a
    /// new batch.
    /// </summary>
    public virtual void SpawnStatic()
    {
        if (inPlayS == 0)
        {
            for (int i = 0; i < StaticEnemy.Length; i++)
                if (!StaticEnemy[i].GetComponent<RocketSoldier>().isAlive() &&
                    StaticEnemy[i].GetComponent<RocketSoldier>().canISpawn() && totalStatic != 0)
                {
                    // The wrap happens before the decrement, so the index stays within 0 to
                    // Length-1.
                    if (CurrentStaticSpawn == 0)
                        CurrentStaticSpawn = staticSpawnPoints.Length;
                    CurrentStaticSpawn--;
                    // The quota is checked per enemy, so a batch is smaller than the number of
                    // free enemies when the quota runs low.
                    totalStatic--;
                    inPlayS++;
                    StaticEnemy[i].GetComponent<RocketSoldier>()
                        .reSpawn(staticSpawnPoints[CurrentStaticSpawn].transform);
                }
        }
        else
        {
            int num = 0;
            for (int i = 0; i < StaticEnemy.Length; i++)
                if (!StaticEnemy[i].GetComponent<RocketSoldier>().isAlive() &&
                    StaticEnemy[i].GetComponent<RocketSoldier>().canISpawn())
                    num++;
            // Example: a pool of 2 enemies, both respawned, with alivestatic at 5. Once both are
            // dead and spawnable again, num is 2, alivestatic drops to 3 and inPlayS returns to 0.
            if (num == inPlayS && totalStatic != 0)
            {
                alivestatic -= inPlayS;
                inPlayS = 0;
            }
            else if (num == StaticEnemy.Length)
            {
                alivestatic -= inPlayS;
                inPlayS = 0;
            }
        }
    }

    /// <summary>
    /// Same batch cycle as SpawnStatic, applied to the EliteSoldierAI pool with its own counters
    /// and spawn points.
    /// </summary>
    public virtual void SpawnStatic2()
    {
        if (inPlayS2 == 0)
        {
            for (int i = 0; i < StaticEnemy2.Length; i++)
                if (!StaticEnemy2[i].GetComponent<EliteSoldierAI>().isAlive() &&
                    StaticEnemy2[i].GetComponent<EliteSoldierAI>().canISpawn() && totalStatic2 != 0)
                {
                    if (CurrentStaticSpawn2 == 0)
                        CurrentStaticSpawn2 = staticSpawnPoints2.Length;
                    CurrentStaticSpawn2--;
                    totalStatic2--;
                    inPlayS2++;
                    StaticEnemy2[i].GetComponent<EliteSoldierAI>()
                        .reSpawn(staticSpawnPoints2[CurrentStaticSpawn2].transform);
                }
        }
        else
        {
            int num = 0;
            for (int i = 0; i < StaticEnemy2.Length; i++)
                if (!StaticEnemy2[i].GetComponent<EliteSoldierAI>().isAlive() &&
                    StaticEnemy2[i].GetComponent<EliteSoldierAI>().canISpawn())
                    num++;
            if (num == inPlayS2 && totalStatic2 != 0)
            {
                alivestatic2 -= inPlayS2;
                inPlayS2 = 0;
            }
            else if (num == StaticEnemy2.Length)
            {
                alivestatic2 -= inPlayS2;
                inPlayS2 = 0;
            }
        }
    }

    /// <summary>
    /// Same batch cycle as SpawnStatic for the StaticSoldier pool; it can also hand each enemy an
    /// alternate target.
    /// </summary>
    public virtual void SpawnStatic3()
    {
        if (inPlayS3 == 0)
        {
            for (int i = 0; i < StaticEnemy3.Length; i++)
                if (!StaticEnemy3[i].GetComponent<StaticSoldier>().isAlive() &&
                    StaticEnemy3[i].GetComponent<StaticSoldier>().canISpawn() && totalStatic3 != 0)
                {
                    if (CurrentStaticSpawn3 == 0)
                        CurrentStaticSpawn3 = staticSpawnPoints3.Length;
                    CurrentStaticSpawn3--;
                    totalStatic3--;
                    inPlayS3++;
                    // The alternate target is chosen by the enemy's slot i, not by its spawn
                    // point.
                    if (ShootAtAltTarget)
                        StaticEnemy3[i].GetComponent<StaticSoldier>()
                            .reSpawnAltTarget(staticSpawnPoints3[CurrentStaticSpawn3].transform, AltTargets[i]);
                    else
                        StaticEnemy3[i].GetComponent<StaticSoldier>()
                            .reSpawn(staticSpawnPoints3[CurrentStaticSpawn3].transform);
                }
        }
        else
        {
            int num = 0;
            for (int i = 0; i < StaticEnemy3.Length; i++)
                if (!StaticEnemy3[i].GetComponent<StaticSoldier>().isAlive() &&
                    StaticEnemy3[i].GetComponent<StaticSoldier>().canISpawn())
                    num++;
            if (num == inPlayS3 && totalStatic3 != 0)
            {
                alivestatic3 -= inPlayS3;
                inPlayS3 = 0;
            }
            else if (num == StaticEnemy3.Length)
            {
                alivestatic3 -= inPlayS3;
                inPlayS3 = 0;
            }
        }
    }

    /// <summary>
    /// Same batch cycle as the static methods, except that the spawn index advances upward and each
    /// enemy also gets the cover point at its own slot.
    /// </summary>
    public virtual void SpawnDynamic()
    {
        if (inPlayD == 0)
        {
            for (int i = 0; i < DynamicEnemy.Length; i++)
                if (
                    !DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().isAlive() &&
                    DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().canISpawn() && totalDynamic != 0
                )
                {
                    // The wrap happens before use, so with 3 points the index runs 0, 1, 2, 0 and
                    // so on.
                    if (CurrentDynamicSpawn == dynamicSpawnPoints.Length)
                        CurrentDynamicSpawn = 0;
                    DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().reSpawn(dynamicCoverPoints[i],
                        dynamicSpawnPoints[CurrentDynamicSpawn].transform, 1, 1);
                    if (ChainGunSequence)
                        DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().SetTarget(Girl);
                    CurrentDynamicSpawn++;
                    inPlayD++;
                    totalDynamic--;
                }
        }
        else
        {
            int num = 0;
            for (int i = 0; i < DynamicEnemy.Length; i++)
                if (!DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().isAlive() &&
                    DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().canISpawn())
                    num++;
            if (num == inPlayD && totalDynamic != 0)
            {
                alivedynamic -= inPlayD;
                inPlayD = 0;
            }
            else if (num == DynamicEnemy.Length)
            {
                alivedynamic -= inPlayD;
                inPlayD = 0;
            }
        }
    }

    /// <summary>
    /// Same as SpawnDynamic for the AdvancedSoldierBGAI pool, without the ChainGunSequence target.
    /// </summary>
    public virtual void SpawnDynamic2()
    {
        if (inPlayD2 == 0)
        {
            for (int i = 0; i < DynamicEnemy2.Length; i++)
                if (
                    !DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().isAlive() &&
                    DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().canISpawn() && totalDynamic2 != 0
                )
                {
                    if (CurrentDynamicSpawn2 == dynamicSpawnPoints2.Length)
                        CurrentDynamicSpawn2 = 0;
                    DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().reSpawn(dynamicCoverPoints2[i],
                        dynamicSpawnPoints2[CurrentDynamicSpawn2].transform, 1, 1);
                    CurrentDynamicSpawn2++;
                    inPlayD2++;
                    totalDynamic2--;
                }
        }
        else
        {
            int num = 0;
            for (int i = 0; i < DynamicEnemy2.Length; i++)
                if (!DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().isAlive() &&
                    DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().canISpawn())
                    num++;
            if (num == inPlayD2 && totalDynamic2 != 0)
            {
                alivedynamic2 -= inPlayD2;
                inPlayD2 = 0;
            }
            else if (num == DynamicEnemy2.Length)
            {
                alivedynamic2 -= inPlayD2;
                inPlayD2 = 0;
            }
        }
    }

    public virtual bool IsRunning()
    {
        return running;
    }

    public virtual void checkToMove()
    {
        // A total of zero means every pool has used its quota and finished its last batch.
        if (alivestatic + alivestatic2 + alivedynamic + alivedynamic2 + alivestatic3 == 0)
        {
            running = false;

            // The clear also needs the player alive, the Dolly path reporting a point length of 4,
            // and isActive. If any of these fails, only running is cleared and Countdown keeps
            // running.
            if (GGF.PlayerAlive && Dolly.GetComponent<StopAndPopPath>().GetPointLength() == 4 && isActive)
            {
                isActive = false;
                GetComponent<AudioSource>().PlayOneShot(clearSfx);

                GGF.CheckPoint = NextCheckPoint;

                if (!ChainGunSequence)
                    Dolly.GetComponent<StopAndPopPath>().triggerNext();
            }
        }

        // The timeout ignores the alive counts and destroys whatever is still alive through Kill.
        if (totaltime >= totalBattlet && isActive)
        {
            Kill();
            GGF.CheckPoint = NextCheckPoint;
            if (!ChainGunSequence)
                Dolly.GetComponent<StopAndPopPath>().triggerNext();
            // Clearing isActive keeps this branch from firing again and makes the next Countdown
            // call cancel the repeat.
            isActive = false;
            running = false;
            totaltime = 999;
        }
    }

    /// <summary>
    /// Called once a second through InvokeRepeating, started either by OnTriggerEnter or by
    /// RemoteTrigger.
    /// </summary>
    public virtual void Countdown()
    {
        if (!isActive)
        {
            // The repeat stops here once checkToMove has ended the encounter.
            CancelInvoke("Countdown");
            return;
        }
        seconds--;

        if (seconds <= 0)
        {
            totaltime++;
            // All spawn methods run before checkToMove, so the end check sees the batches finished
            // during this pass.
            SpawnStatic3();
            SpawnStatic();
            SpawnStatic2();
            SpawnDynamic();
            SpawnDynamic2();
            checkToMove();
            seconds = 1;
        }
    }

    /// <summary>
    /// Acts only on enemies that are currently alive. Dynamic and StaticSoldier enemies explode,
    /// RocketSoldier and EliteSoldierAI enemies get death(1). No counters are changed.
    /// </summary>
    public virtual void Kill()
    {
        for (int i = 0; i < DynamicEnemy.Length; i++)
            if (DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().isAlive())
                DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().explode();

        for (int i = 0; i < DynamicEnemy2.Length; i++)
            if (DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().isAlive())
                DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().explode();

        for (int i = 0; i < StaticEnemy.Length; i++)
            if (StaticEnemy[i].GetComponent<RocketSoldier>().isAlive())
                StaticEnemy[i].GetComponent<RocketSoldier>().death(1);

        for (int i = 0; i < StaticEnemy2.Length; i++)
            if (StaticEnemy2[i].GetComponent<EliteSoldierAI>().isAlive())
                StaticEnemy2[i].GetComponent<EliteSoldierAI>().death(1);

        for (int i = 0; i < StaticEnemy3.Length; i++)
            if (StaticEnemy3[i].GetComponent<StaticSoldier>().isAlive())
                StaticEnemy3[i].GetComponent<StaticSoldier>().explode();
    }


    /// <summary>
    /// Counts the enemies that are not alive in each pool (canISpawn is not checked). Only when
    /// every pool is entirely dead does it zero ActiveEnemies.count and set isActive; otherwise it
    /// changes nothing.
    /// </summary>
    public virtual void checkSpawner()
    {
        int deadenemiesdynamicwaveone = 0;
        int deadenemiesdynamicwavetwo = 0;
        int deadenemiestaticwaveone = 0;
        int deadenemiestaticwavetwo = 0;
        int deadenemiestaticwavethree = 0;
        for (int i = 0; i < DynamicEnemy.Length; i++)
            if (!DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().isAlive())
                deadenemiesdynamicwaveone++;

        for (int i = 0; i < DynamicEnemy2.Length; i++)
            if (!DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().isAlive())
                deadenemiesdynamicwavetwo++;
        for (int i = 0; i < StaticEnemy.Length; i++)
            if (!StaticEnemy[i].GetComponent<RocketSoldier>().isAlive())
                deadenemiestaticwaveone++;

        for (int i = 0; i < StaticEnemy2.Length; i++)
            if (!StaticEnemy2[i].GetComponent<EliteSoldierAI>().isAlive())
                deadenemiestaticwavetwo++;

        for (int i = 0; i < StaticEnemy3.Length; i++)
            if (!StaticEnemy3[i].GetComponent<StaticSoldier>().isAlive())
                deadenemiestaticwavethree++;

        if (deadenemiesdynamicwavetwo == DynamicEnemy2.Length && deadenemiesdynamicwaveone == DynamicEnemy.Length &&
            deadenemiestaticwavethree == StaticEnemy3.Length && deadenemiestaticwaveone == StaticEnemy.Length &&
            deadenemiestaticwavetwo == StaticEnemy2.Length)
        {
            ActiveEnemies.count = 0;
            isActive = true;
        }
    }

    /// <summary>
    /// Resets every enemy in all pools, sets the alive counters from the quotas, then runs one
    /// spawn pass at once, so the first batches appear without waiting for Countdown.
    /// </summary>
    public virtual void reStartEnemies()
    {
        for (int i = 0; i < DynamicEnemy.Length; i++)
            DynamicEnemy[i].GetComponent<AdvancedSoldierAI>().reStart();

        for (int i = 0; i < DynamicEnemy2.Length; i++)
            DynamicEnemy2[i].GetComponent<AdvancedSoldierBGAI>().reStart();

        for (int i = 0; i < StaticEnemy.Length; i++)
            StaticEnemy[i].GetComponent<RocketSoldier>().reStart();

        for (int i = 0; i < StaticEnemy2.Length; i++)
            StaticEnemy2[i].GetComponent<EliteSoldierAI>().reStart();

        for (int i = 0; i < StaticEnemy3.Length; i++)
            StaticEnemy3[i].GetComponent<StaticSoldier>().reStart();

        // The alive counters take the totals as they are at this moment, which is why
        // RemoteTrigger restores the totals before calling this method.
        alivestatic = totalStatic;
        alivestatic2 = totalStatic2;
        alivestatic3 = totalStatic3;
        alivedynamic = totalDynamic;
        alivedynamic2 = totalDynamic2;

        // This immediate pass runs the dynamic pools first, unlike the order used in Countdown.
        SpawnDynamic();
        SpawnDynamic2();
        SpawnStatic();
        SpawnStatic2();
        SpawnStatic3();
    }

    public virtual void Update()
    {
        // Clearing the shared GGF.RELICFIRING flag consumes it, so Kill runs once per relic shot
        // instead of every frame.
        if (triggered && GGF.RELICFIRING)
        {
            GGF.RELICFIRING = false;
            Kill();
        }
    }

    /// <summary>
    /// Restarts the encounter from its starting quotas, whether or not a run was already going.
    /// </summary>
    public virtual void RemoteTrigger()
    {
        totalStatic = originalStatic;
        totalStatic2 = originalStatic2;
        totalStatic3 = originalStatic3;
        totalDynamic = originalDynamic;
        totalDynamic2 = originalDynamic2;

        if (isActive)
        {
            // The old repeat is stopped first, so two Countdown repeats never run at the same
            // time.
            CancelInvoke("Countdown");
            isActive = false;
        }

        // Resetting the indices makes the spawn point order start over from the beginning.
        CurrentStaticSpawn = staticSpawnPoints.Length;
        CurrentStaticSpawn2 = staticSpawnPoints2.Length;
        CurrentStaticSpawn3 = staticSpawnPoints3.Length;
        CurrentDynamicSpawn = 0;
        CurrentDynamicSpawn2 = 0;

        running = true;

        var rnd = UnityEngine.Random.Range(0, spawnSfx.Length);
        GetComponent<AudioSource>().PlayOneShot(spawnSfx[rnd]);

        // This runs after the totals are restored, so the alive counters get the full quotas.
        reStartEnemies();

        // isActive must be true when Countdown first runs, or Countdown cancels the repeat
        // straight away.
        InvokeRepeating("Countdown", 0, 1);
        isActive = true;

        triggered = true;
    }

    /// <summary>
    /// Seconds the player trigger waits before the first enemies appear; only OnTriggerEnter reads
    /// it.
    /// </summary>
    public float DelayStaticSpawnsBy;

    /// <summary>
    /// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, so the wait delays
    /// only this start path. triggered is set before waiting, so entering again during the delay
    /// does nothing. Unlike RemoteTrigger, this path keeps the totals and spawn indices as Start
    /// left them.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider theCollision)
    {
        if (theCollision.gameObject.tag == "Player")
        {
            if (!triggered)
            {
                triggered = true;
                yield return new WaitForSeconds(DelayStaticSpawnsBy);
                int rnd = UnityEngine.Random.Range(0, spawnSfx.Length);
                GetComponent<AudioSource>().PlayOneShot(spawnSfx[rnd]);

                reStartEnemies();
                InvokeRepeating("Countdown", 0, 1);
            }
        }
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Name comparator that Start passes to Array.Sort for the first static set; the next two do
    /// the same for the other two sets.
    /// </summary>
    internal int SortArrayObjectByName(GameObject g1, GameObject g2)
    {
        return string.Compare(g1.name, g2.name);
    }

    internal int SortArrayObjectByName2(GameObject g1, GameObject g2)
    {
        return string.Compare(g1.name, g2.name);
    }

    internal int SortArrayObjectByName3(GameObject g1, GameObject g2)
    {
        return string.Compare(g1.name, g2.name);
    }
}
