/*
 * Drives a stationary turret enemy. While it is alive and within viewDistance of PlayerObject, it
 * turns toward the main camera every frame and fires repeated bursts of enemy bullets. Update
 * starts a stopAndPop cycle whenever none is running, and that cycle waits a random delay,
 * launches the shootBullet burst and holds the shooting flag until it ends. death subtracts damage
 * from MyHP; at zero or below it runs isDying, which hides the turret, fades the camera's
 * WhiteGlow and calls isDead after a hold. Reset and resetEnemy restore the alive state so the
 * turret can be reused.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[Serializable]
public class dropShipTurret : MonoBehaviour
{
    public float viewDistance = 100;
    public Transform PlayerObject;
    public GameObject muzzleFlash;
    public GameObject explosionFlash;
    public Transform smokePosition;
    public GameObject MainCamera;
    public bool cover = true;
    /// <summary>
    /// Starting health set in the Inspector; Start and resetEnemy copy it into MyHP, which is the
    /// value death subtracts from.
    /// </summary>
    public int HP = 300;
    public int MyHP = 100;
    private int currentPoint;
    public bool canSpawn = true;
    /// <summary>
    /// True while a stopAndPop cycle is running, so Update starts at most one cycle at a time.
    /// </summary>
    private bool shooting;
    public AudioClip hitSfx;
    public AudioClip deathSfx;
    public bool Alive = true;
    public float deathOffset;
    public AudioClip mgSfx;
    public GameObject bulletManager;
    public Transform gunMuzzle;
    public float shootDelay = 0.1f;
    public float shotSpacing = 0.1f;
    public int numberOfShots = 4;
    public Transform lookElseWhere;
    public bool invert;

    private int invertZ = 180;

    public virtual void Start()
    {
        // Found by tag at start; aiming, every bullet shot and the death fade all use this object,
        // so the scene needs an object tagged MainCamera.
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        if (!invert)
            invertZ = 0;
        MyHP = HP;
        canSpawn = true;
        shooting = false;
        if (Alive)
            GetComponent<Collider>().enabled = true;
    }

    private float vdistance;

    /// <summary>
    /// Waits iniDelay once, then waits fireDelay before each of numberofShots shots. With the
    /// defaults 0.1, 0.1 and 4 the burst lasts 0.5 s. Each shot needs EnemyBullets on
    /// bulletManager, muzzleflash on muzzleFlash and an AudioSource on this object.
    /// </summary>
    public virtual IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
    {
        yield return new WaitForSeconds(iniDelay);
        for (var x = 0; x < numberofShots; ++x)
        {
            yield return new WaitForSeconds(fireDelay);
            ((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, MainCamera);
            ((muzzleflash)(muzzleFlash.GetComponent(typeof(muzzleflash)))).fireOnce();
            GetComponent<AudioSource>().PlayOneShot(mgSfx);
        }
    }

    /// <summary>
    /// Hides the turret and disables its collider at once so it can no longer be hit, runs the
    /// camera's WhiteGlow fade, then hands over to isDead after hold seconds.
    /// </summary>
    public virtual IEnumerator isDying(int hold)
    {
        if (explosionFlash)
            explosionFlash.GetComponent<ParticleEmitter>().Emit();
        GetComponent<Renderer>().enabled = false;
        StartCoroutine(((WhiteGlow)(MainCamera.GetComponent(typeof(WhiteGlow)))).Fade(1f, false, false));
        GetComponent<Collider>().enabled = false;
        Alive = false;
        canSpawn = false;
        yield return new WaitForSeconds(hold);
        isDead();
    }

    public virtual void addHP(int HPtoAdd) => HP = HPtoAdd;

    public virtual void makeDead()
    {
        Alive = false;
        canSpawn = true;
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
    }

    public virtual void isDead()
    {
        if (smokePosition)
            smokePosition.transform.position = transform.position;
        Alive = false;
        canSpawn = true;
    }

    public virtual void Reset()
    {
        Alive = true;
        canSpawn = true;
        shooting = false;
        GetComponent<Renderer>().enabled = true;
        GetComponent<Collider>().enabled = true;
    }

    public virtual void lookSomewherElse()
    {
        // Aims at the X and Z of lookElseWhere but at a fixed height of 90, so only the target's
        // horizontal position matters.
        transform.rotation = Quaternion.LookRotation(new Vector3(lookElseWhere.position.x, 90, lookElseWhere.position.z) - transform.position);
    }

    public virtual void lookAtPlayer()
    {
        Quaternion rot;
        if (invert)
        {
            // In inverted mode the aim point is shifted from the camera: it uses a fixed height of
            // -100 and adds 90 to Z.
            rot = Quaternion.LookRotation(new Vector3(MainCamera.transform.position.x, -100, MainCamera.transform.position.z + 90) - transform.position);
            transform.rotation = rot;
        }
        else
        {
            // Normal mode aims at the camera's X and Z at a fixed height of 90.
            rot = Quaternion.LookRotation(new Vector3(MainCamera.transform.position.x, 90, MainCamera.transform.position.z) - transform.position);
            transform.rotation = rot;
        }
    }

    /// <summary>
    /// Applies hit damage only while alive. Example: with MyHP 100, a hit of 45 leaves 55 and plays
    /// hitSfx; two more such hits drop it to -35 and start the dying sequence.
    /// </summary>
    public virtual void death(int hit)
    {
        var iniDelay = 1;
        if (Alive)
        {
            // Stops any running stopAndPop and burst, so a hit interrupts firing; that is why
            // shooting is cleared below.
            StopAllCoroutines();
            MyHP -= hit;
            if (MyHP <= 0)
            {
                if (Alive)
                {
                    // Cleared before isDying starts, so any further hit during the one-second hold
                    // fails the Alive check.
                    Alive = false;
                    StartCoroutine(isDying(iniDelay));
                    GetComponent<AudioSource>().PlayOneShot(deathSfx);
                }
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(hitSfx);
                shooting = false;
            }
        }
    }

    /// <summary>
    /// Runs one firing cycle. It waits a random 1, 2 or 3 whole seconds (integer Random.Range
    /// excludes 4), starts a burst, then waits 2.2 s more so the burst can finish before shooting
    /// is cleared and Update may start the next cycle.
    /// </summary>
    public virtual IEnumerator stopAndPop()
    {
        if (Alive)
        {
            shooting = true;
            yield return new WaitForSeconds(Random.Range(1, 4));
            deathOffset = 0;
            StartCoroutine(shootBullet(shootDelay, shotSpacing, numberOfShots));
            yield return new WaitForSeconds(2.2f);
        }

        shooting = false;
    }

    public virtual void resetEnemy(int setPoint, Transform TargetPosition)
    {
        MyHP = HP;
        Alive = true;
        canSpawn = true;
        shooting = false;
        transform.position = TargetPosition.position;
    }

    public virtual bool isAlive() => Alive;

    public int sec;
    public float timer;

    /// <summary>
    /// Counts whole seconds in sec. timer gathers frame time, and each time it reaches 1, sec goes
    /// up and timer restarts at 0, dropping the leftover fraction. sec runs from 0 to 8 and wraps
    /// to 0 in the same call in which it would reach 9.
    /// </summary>
    public virtual void CountUp()
    {
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            sec += 1;
            timer = 0;
        }

        if (sec > 8)
            sec = 0;
    }

    public virtual void Update()
    {
        if (Alive)
        {
            // Range is measured to PlayerObject, while aiming uses MainCamera.
            vdistance = Vector3.Distance(transform.position, PlayerObject.transform.position);
            if (vdistance < viewDistance)
            {
                lookAtPlayer();
                if (!shooting)
                    StartCoroutine(stopAndPop());
            }
        }
    }

    public virtual void Main()
    {
    }
}
