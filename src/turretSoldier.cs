/*
 * A stationary enemy fires at the player. Each frame, while it is alive and within viewDistance,
 * it turns toward the player and, unless a volley is already running, starts stopAndPop.
 * stopAndPop waits one or two seconds, plays the shoot animation and fires a burst through
 * shootBullet. The shooting flag stops volleys from overlapping. death(hit) subtracts damage from
 * MyHP, cancels any volley in progress and, once MyHP reaches zero, runs isDying, which counts the
 * kill one second later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class turretSoldier : MonoBehaviour
{
    public float viewDistance = 100f;

    public GameObject ExplosionEffect;

    public Transform PlayerObject;

    public GameObject muzzleFlash;

    public GameObject explosionFlash;

    public bool cover = true;

    public int HP = 100;

    /// <summary>
    /// Copy of HP that takes the damage, so HP keeps the value to restore on Reset.
    /// </summary>
    private int currentPoint;

    public bool canSpawn = true;

    /// <summary>
    /// Set for the length of a stopAndPop volley so Update starts only one at a time.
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

    private float vdistance;

    public GameObject playerBox;

    private int MyHP;

    public bool isHurt;

    public Transform SpawnPT;

    public virtual void Start()
    {
        playerBox = GameObject.FindWithTag("MainCamera");
        MyHP = HP;
        isHurt = false;
        Alive = true;
        canSpawn = true;
        shooting = false;
    }

    public virtual IEnumerator shootBullet(
        float iniDelay,
        float fireDelay,
        int numberofShots
    )
    {
        yield return new WaitForSeconds(iniDelay);
        int x = 0;

        // With the defaults (0.1, 0.1, 4), shots land at 0.2, 0.3, 0.4 and 0.5 s.
        while (x < numberofShots)
        {
            yield return new WaitForSeconds(fireDelay);
            ((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, playerBox);
            ((muzzleflash)muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
            GetComponent<AudioSource>().PlayOneShot(mgSfx);
            x++;
        }
    }

    public virtual IEnumerator isDying(
        int hold
    )
    {
        if (explosionFlash != null)
            ((muzzleflash)explosionFlash.GetComponent(typeof(muzzleflash))).fireOnce();
        Alive = false;
        // canSpawn stays false during the hold, then isDead sets it back to true.
        canSpawn = false;
        yield return new WaitForSeconds(hold);
        isDead();
    }

    public virtual void addHP(
        int HPtoAdd
    )
    {
        // Replaces both values rather than adding to them.
        HP = HPtoAdd;
        MyHP = HP;
    }

    public virtual void isDead()
    {
        GGF.TotalKills++;
        Alive = false;
        canSpawn = true;
    }

    public virtual void Reset()
    {
        GetComponent<Animation>().Play("idle");
        MyHP = HP;
        Alive = true;
        canSpawn = true;
        isHurt = false;
        shooting = false;
    }

    public virtual void lookAtPlayer()
    {
        Vector3 vector = playerBox.transform.position - transform.position;
        vector.y = 0;
        transform.rotation = Quaternion.LookRotation(vector);
    }

    public virtual void death(
        int hit
    )
    {
        float num = 1f;

        // StopAllCoroutines also ends any volley, and the hit branch clears shooting, so Update
        // can start a new volley.
        if (Alive)
        {
            StopAllCoroutines();
            MyHP -= hit;
            if (MyHP <= 0)
            {
                if (Alive)
                {
                    Alive = false;
                    // num is 1, so the kill is counted one second after the fatal hit.
                    StartCoroutine(isDying((int)num));
                    if (ExplosionEffect != null)
                        ExplosionEffect.GetComponent<ParticleEmitter>().Emit();
                    GetComponent<Animation>().Play("death");
                    GetComponent<AudioSource>().PlayOneShot(deathSfx);
                }
            }
            else
            {
                GetComponent<Animation>().Play("hit");
                GetComponent<AudioSource>().PlayOneShot(hitSfx);
                shooting = false;
            }
        }
    }

    public virtual bool IsHurt()
    {
        return isHurt;
    }

    public virtual IEnumerator stopAndPop()
    {
        if (Alive)
        {
            shooting = true;
            // The integer Range gives a pause of 1 or 2 whole seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));
            deathOffset = 0;
            GetComponent<Animation>().Play("shoot");
            StartCoroutine(shootBullet(shootDelay, shotSpacing, numberOfShots));
            while (GetComponent<Animation>().IsPlaying("shoot")) yield return null;
        }

        shooting = false;
    }

    public virtual void resetEnemy(
        int setPoint,
        Transform TargetPosition
    )
    {
        HP = 100;
        MyHP = HP;
        GetComponent<Animation>().Play("idle");
        Alive = true;
        canSpawn = true;
        shooting = false;
        transform.position = TargetPosition.position;
        SpawnPT = TargetPosition;
    }

    public virtual bool isAlive()
    {
        return Alive;
    }

    public virtual void Update()
    {
        if (Alive)
        {

            // PlayerObject must be assigned, as this reads it every frame while the enemy is
            // alive.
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
