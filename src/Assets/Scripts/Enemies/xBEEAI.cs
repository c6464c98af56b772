/*
 * Runs a flying enemy as a state machine. Update reads xbState and, whenever the working flag is
 * clear, starts the handler for that state by method name, and every handler clears working again
 * when it finishes. A spawn starts Hatch, or goes straight to FindCover when there is no hatch.
 * FindCover chooses a waypoint, MoveTo flies to it, and on arrival the enemy either attacks or
 * picks cover again. Death, explode and isDead move it to IsDying and then IsDead. isDead counts
 * the kill, hides the model and sets canSpawn so the spawn methods can bring it back.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class xBEEAI : MonoBehaviour
{
    public GameObject cadaverModel;

    public bool Activated;

    public AudioClip attackSfx;

    public AudioClip deathSfx;

    public AudioClip hatchSfx;

    public GameObject playerBox;

    public int mySpeed = 8;

    /// <summary>
    /// Current destination. It starts null, so the first getCoverPoint call picks MovePoint1.
    /// </summary>
    private Transform TargetWaypoint;

    private Transform oldWayPoint;

    private Transform wayPointGroup;

    private GameObject[] dynamicPoints;

    public bool Alive;

    public bool canSpawn;

    public Transform SpawnPoint;

    public GameObject Stinger;

    public Transform gunMuzzle;

    public BoxCollider boxCollider;

    /// <summary>
    /// Selects the handler Update runs next. A handler only takes effect after it clears working.
    /// </summary>
    private XBState xbState;

    private int oldCover;

    private string waypointName;

    private string myPosition;

    public string ani;

    public float deathOffset;

    /// <summary>
    /// Position and rotation recorded in Start, used as the parked pose after death and as the
    /// facing for each respawn.
    /// </summary>
    private Vector3 spawnPos;

    private Quaternion spawnRot;

    /// <summary>
    /// Gates death(). It stays false until the hatch animation finishes or justSpawn runs, so the
    /// enemy cannot be killed mid-hatch that way, though explode ignores it.
    /// </summary>
    public bool vulnerable;

    public Transform MovePoint1;

    public Transform MovePoint2;

    /// <summary>
    /// SmoothDamp keeps this velocity between frames, so it must be a field rather than a local.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    public GameObject bulletManager;

    public AudioClip mgSfx;

    public GameObject bulletMuzzle;

    public GameObject Gib;

    private GameObject MyTarget;

    /// <summary>
    /// Update's re-entry guard. It is set before a handler starts, and the handler clears it so the
    /// next state can start on a later frame.
    /// </summary>
    public bool working;

    public virtual void reSpawn()
    {
        vulnerable = false;
        cadaverModel.GetComponent<Renderer>().enabled = true;
        Alive = true;
        canSpawn = false;
        if ((bool)SpawnPoint) transform.position = SpawnPoint.transform.position;
        transform.rotation = spawnRot;
        lookAtPlayer();
        Debug.Log("ReSpawn Was Activated");
        xbState = XBState.Hatch;
        working = false;
    }

    public virtual void ReSpawnAtPoint(
        Transform spawnPoint
    )
    {
        SpawnPoint = spawnPoint;
        reSpawn();
    }

    public virtual void ReSpawnNoHatch(
        Transform spawnPoint
    )
    {
        SpawnPoint = spawnPoint;
        justSpawn();
    }

    public virtual void justSpawn()
    {
        vulnerable = false;
        cadaverModel.GetComponent<Renderer>().enabled = true;
        Alive = true;
        canSpawn = false;
        GetComponent<Rigidbody>().isKinematic = true;
        if ((bool)SpawnPoint) transform.position = SpawnPoint.transform.position;
        transform.rotation = spawnRot;
        lookAtPlayer();
        Debug.Log("No Hatch ReSpawn Was Activated");
        vulnerable = true;
        GetComponent<Animation>().Play("fly");
        xbState = XBState.FindCover;
        working = false;
    }

    public virtual bool isAlive()
    {
        return Alive;
    }

    public virtual void SpitMe()
    {
        cadaverModel.GetComponent<Renderer>().enabled = true;
        GetComponent<Animation>().Play("hatch");
        reSpawn();
        Activated = true;
    }

    public virtual bool canISpawn()
    {
        return canSpawn;
    }

    /// <summary>
    /// Waits for the full length of the "hatch" clip, then makes the enemy vulnerable and hands it
    /// to FindCover.
    /// </summary>
    public virtual IEnumerator Hatch()
    {
        GetComponent<AudioSource>().PlayOneShot(hatchSfx);
        Debug.Log("I should be hatching!");
        GetComponent<Animation>().Play("hatch");
        yield return new WaitForSeconds(GetComponent<Animation>()["hatch"].length);
        vulnerable = true;
        GetComponent<Rigidbody>().isKinematic = true;
        xbState = XBState.FindCover;
        working = false;
    }

    public virtual IEnumerator Idle()
    {
        Debug.Log("I'm, Idle!");
        GetComponent<Animation>().Play("cn_idle");
        yield return new WaitForSeconds(GetComponent<Animation>()["inactive"].length);
        xbState = XBState.FindCover;
        working = false;
    }

    /// <summary>
    /// Alternates between the two move points: MovePoint1 goes to MovePoint2, and anything else,
    /// including null, goes to MovePoint1.
    /// </summary>
    public virtual void getCoverPoint()
    {
        if (TargetWaypoint == MovePoint1)
            TargetWaypoint = MovePoint2;
        else TargetWaypoint = MovePoint1;
        GetComponent<Animation>().Play("fly");
        xbState = XBState.MoveTo;
        working = false;
    }

    public virtual IEnumerator Attack()
    {
        lookAtPlayer();
        // The integer Range excludes the upper bound, giving 0 to 4. Values 4, 3 and 2 pick their
        // own clip, and 0 and 1 both fall through to flyattack1.
        int rand = UnityEngine.Random.Range(0, 5);
        if (rand == 4)
        {
            GetComponent<Animation>().Play("flyattack4");
            StartCoroutine(shootBullet(0.2f, 0.5f, 2));
            yield return new WaitForSeconds(GetComponent<Animation>()["flyattack4"].length);
        }
        else if (rand == 3)
        {
            GetComponent<Animation>().Play("flyattack3");
            StartCoroutine(shootBullet(0.2f, 0.4f, 2));
            yield return new WaitForSeconds(GetComponent<Animation>()["flyattack3"].length);
        }
        else if (rand == 2)
        {
            GetComponent<Animation>().Play("flyattack2");
            StartCoroutine(shootBullet(0.2f, 0.2f, 2));
            yield return new WaitForSeconds(GetComponent<Animation>()["flyattack2"].length);
        }
        else
        {
            GetComponent<Animation>().Play("flyattack1");
            StartCoroutine(shootBullet(0.2f, 0.5f, 2));
            yield return new WaitForSeconds(GetComponent<Animation>()["flyattack1"].length);
        }

        xbState = XBState.FindCover;
        working = false;
    }

    /// <summary>
    /// Runs once per frame. It clears working every time, so Update calls it again next frame until
    /// the enemy is within 1.2 units.
    /// </summary>
    public virtual void moveTo()
    {
        float num = Vector3.Distance(transform.position, TargetWaypoint.position);

        if (!(num <= 1.2f))
        {
            // smoothTime 0.1 closes most of the gap within a few tenths of a second.
            transform.position = Vector3.SmoothDamp(transform.position, TargetWaypoint.position, ref velocity, 0.1f);
            lookAtPlayer();
        }
        else
        {
            // Range(1, 3) returns 1 or 2, so the enemy attacks half the time and otherwise picks
            // new cover.
            if (UnityEngine.Random.Range(1, 3) == 1)
                xbState = XBState.Attack;
            else xbState = XBState.FindCover;
        }

        working = false;
    }

    public virtual void stopAndPop()
    {
        if (Alive)
            xbState = XBState.NewCover;
        working = false;
    }

    /// <summary>
    /// The first shot waits iniDelay plus fireDelay. For example, (0.2, 0.5, 2) fires at 0.7 s and
    /// 1.2 s after the start.
    /// </summary>
    public virtual IEnumerator shootBullet(
        float iniDelay,
        float fireDelay,
        int numberofShots
    )
    {
        Debug.Log("xbee shooting");

        if (Alive)
        {
            yield return new WaitForSeconds(iniDelay);
            int x = 0;

            while (x < numberofShots)
            {
                Debug.Log(RuntimeServices.op_Addition("Shooting Bullet ", x));
                yield return new WaitForSeconds(fireDelay);
                ((EnemyBullets)bulletManager.GetComponent(typeof(EnemyBullets))).shoot(gunMuzzle, MyTarget);
                ((muzzleflash)bulletMuzzle.GetComponent(typeof(muzzleflash))).fireOnce();
                GetComponent<AudioSource>().PlayOneShot(mgSfx);
                x++;
            }
        }
    }

    /// <summary>
    /// Kills without checking vulnerable. Gibs appear only if the enemy was still alive, so a
    /// repeat call does not splat twice.
    /// </summary>
    public virtual void explode()
    {
        StopAllCoroutines();
        if (Alive)
        {
            Gib.transform.position = transform.position;
            ((Gibs)Gib.gameObject.GetComponent(typeof(Gibs))).splat();
        }

        Alive = false;
        transform.position = spawnPos;
        xbState = XBState.IsDying;
        working = false;
    }

    public virtual void lookAtPlayer()
    {
        Vector3 vector = playerBox.transform.position - transform.position;
        // Flattening the height difference turns the enemy about the vertical axis only.
        vector.y = 0;
        transform.rotation = Quaternion.LookRotation(vector);
    }

    public virtual void death()
    {
        if (vulnerable && Alive)
        {
            Debug.Log("cn death animation");
            StopAllCoroutines();
            Alive = false;
            GetComponent<AudioSource>().PlayOneShot(deathSfx);
            xbState = XBState.IsDying;
            working = false;
        }
    }

    public virtual void isDying()
    {
        xbState = XBState.IsDead;
        working = false;
    }

    public virtual void isDead()
    {
        // The canSpawn guard makes the kill count and cleanup happen once. This handler leaves
        // working set, so Update stays paused until a spawn method or reStart clears it.
        if (!canSpawn)
        {
            GGF.TotalKills++;
            Activated = false;
            canSpawn = true;
            transform.position = spawnPos;
            cadaverModel.GetComponent<Renderer>().enabled = false;
        }
    }

    public virtual void Awake()
    {
        playerBox = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public virtual void Start()
    {
        MyTarget = GameObject.FindGameObjectWithTag("Player");
        spawnPos = transform.position;
        spawnRot = transform.rotation;
        Alive = false;
        canSpawn = true;
        xbState = XBState.Donothing;
    }

    public virtual void reStart()
    {
        Alive = false;
        canSpawn = true;
        xbState = XBState.Donothing;
        GetComponent<Animation>().Play("hatch");
        working = false;
    }

    public virtual void Update()
    {
        if (!working)
        {
            working = true;
            // When the state is Donothing, working stays true after this frame, and the state
            // machine idles until a spawn method clears it.
            XBState num = xbState;
            if (num == XBState.FindCover) StartCoroutine("getCoverPoint");
            else if (num == XBState.Idle) StartCoroutine("Idle");
            else if (num == XBState.Attack) StartCoroutine("Attack");
            else if (num == XBState.MoveTo) StartCoroutine("moveTo");
            else if (num == XBState.Hatch) StartCoroutine("Hatch");
            else if (num == XBState.IsDying) StartCoroutine("isDying");
            else if (num == XBState.NewCover) StartCoroutine("newCover");
            else if (num == XBState.IsDead)
            {
                isDead();
                Debug.Log("State IsDead fired off");
            }
            else if (num == XBState.Donothing)
            {
                // do nothing
            }
        }
    }

    public virtual void Main()
    {
        // While alive, the enemy explodes whenever GGF.RELICFIRING is set.
        if (Alive && GGF.RELICFIRING)
            explode();
    }
}
