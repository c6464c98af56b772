/// <summary>
/// Drives one enemy soldier as a frame-by-frame state machine that walks a spawn path, runs between
/// cover waypoints, pops out to fire at a target, and plays hurt, death or gib sequences. Update
/// reads asiState each frame and starts the handler for it only while the shared working flag is
/// false; every handler clears working when it finishes, after setting asiState to the next state.
/// An outside caller starts a life with reSpawn and reports hits through death or explode. The name
/// of the chosen cover waypoint (waypointName) and the stance string (myPosition) decide which
/// animations the pop-out, hurt and death routines play.
/// </summary>
[System.Serializable]
public class AdvancedSoldierAI : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject shadow;

    public UnityEngine.AudioClip mgSfx;

    public UnityEngine.AudioClip hitSfx1;

    public UnityEngine.AudioClip hitSfx2;

    public UnityEngine.AudioClip hitSfx3;

    public UnityEngine.AudioClip fallSfx;

    public UnityEngine.GameObject Gib;

    /// <summary>
    /// Movement speed in world units per second, used by the Lerp step in movespawn and moveTo.
    /// </summary>
    public int mySpeed;

    /// <summary>
    /// Stored by reSpawn but not read anywhere in this class.
    /// </summary>
    private int CoverType;

    /// <summary>
    /// 1 makes newCover strafe while facing the target, and any other value makes it run. newCover
    /// rerolls it to 0 or 1 on each move.
    /// </summary>
    private int RunorStrafe;

    private UnityEngine.Transform TargetWaypoint;

    private UnityEngine.Transform oldWayPoint;

    private UnityEngine.Transform wayPointGroup;

    /// <summary>
    /// Children of wayPointGroup sorted by name, rebuilt on each cover choice so the random index
    /// maps to a stable name order.
    /// </summary>
    private UnityEngine.GameObject[] dynamicPoints;

    /// <summary>
    /// Cleared by die, explode, Start and reStart, and set by reSpawn. Coroutines check it before
    /// waits, and stopAndPop checks it before choosing the next state.
    /// </summary>
    public bool Alive;

    /// <summary>
    /// Polled through canISpawn. reSpawn clears it. isDead sets it again, as does checkForReset
    /// three seconds after the soldier stops being alive.
    /// </summary>
    public bool canSpawn;

    private UnityEngine.Transform SpawnPoint;

    public UnityEngine.GameObject bulletManager;

    public UnityEngine.Transform gunMuzzle;

    public UnityEngine.GameObject muzzleFlash;

    /// <summary>
    /// Current state read by Update. A new value takes effect only once working is false again.
    /// </summary>
    private ASIState asiState;

    /// <summary>
    /// Index of the current cover in dynamicPoints. newCover compares its new roll against it to
    /// decide whether the soldier needs to move.
    /// </summary>
    private int oldCover;

    /// <summary>
    /// Name of the current cover waypoint, matched literally (for example "WayPointRtC") by
    /// stopAndPop, goToCover, ishurt and isDying.
    /// </summary>
    private string waypointName;

    /// <summary>
    /// Stance string: "stand", "crouch", "crouchrl" or "crouchrr". Together with waypointName it
    /// selects the hurt and death animations.
    /// </summary>
    private string myPosition;

    public string ani;

    /// <summary>
    /// Position captured in Start. The soldier is parked here after explode and after isDead.
    /// </summary>
    private UnityEngine.Vector3 spawnPos;

    /// <summary>
    /// Set per cover spot in stopAndPop (-0.4, 0.7 or 0) and not read in this class.
    /// </summary>
    public float deathOffset;

    public UnityEngine.GameObject[] spawnPoints;

    public UnityEngine.Transform spawnPointGroup;

    /// <summary>
    /// Index into spawnPoints of the next spawn-path point. spawnPath lets it reach
    /// spawnPoints.Length, which marks the end of the path.
    /// </summary>
    public int currentPoint;

    public UnityEngine.GameObject MyTarget;

    public float minWait;

    public float maxWait;

    /// <summary>
    /// 1 selects the headshot death in isDying, and 2 the stance-based deaths.
    /// </summary>
    private int deathType;

    public bool isHurt;

    /// <summary>
    /// Full health restored into HP on each reSpawn. HP is the running value that ishurt reduces.
    /// </summary>
    public int myHP;

    public int HP;

    public UnityEngine.GameObject soldiermodel;

    public UnityEngine.AudioClip[] hurtSfx;

    public UnityEngine.GameObject headshotBlood;

    /// <summary>
    /// Keeps its last value when ishurt finds no matching waypoint, so the default here is what
    /// plays if no match has happened yet.
    /// </summary>
    private string hurtAni;

    public UnityEngine.AudioClip[] deathSfx;

    private UnityEngine.Vector3 forwardpos;

    public UnityEngine.AudioClip splatSfx;

    /// <summary>
    /// Guards Update so only one state handler is in progress. It is set true on dispatch and
    /// cleared by the handler. States that never clear it (IsDead, DoNothing) leave the soldier
    /// idle until reSpawn or reStart clears it.
    /// </summary>
    public bool working;

    /// <summary>
    /// True while a checkForReset coroutine is pending, so Update starts only one at a time.
    /// </summary>
    public bool checking;

    /// <summary>
    /// Defaults: 50 HP takes two 25-point hits in ishurt. The wait range of 0.1 to 1.2 seconds sets
    /// the pause before each pop-out.
    /// </summary>
    public AdvancedSoldierAI()
    {
        this.mySpeed = 5;
        this.minWait = 0.100000001F;
        this.maxWait = 1.20000005F;
        this.deathType = 2;
        this.myHP = 50;
        this.HP = 50;
        this.hurtAni = "crouch_cnt_tc";
    }

    /// <summary>
    /// Begins a new life. It restores health and stance, builds the spawn path from the children of
    /// spawnPoint, and places the soldier at the first path point facing it. It then hands control
    /// to movespawn by setting MoveSpawn and clearing working. It assumes spawnPoint has at least
    /// one child, because index 0 is read directly.
    /// </summary>
    public virtual void reSpawn(UnityEngine.GameObject dynWaypoint, UnityEngine.Transform spawnPoint, int runorStrafe, int coverType)
    {
        this.Alive = true;
        this.canSpawn = false;
        this.myPosition = "stand";
        this.isHurt = false;
        this.HP = this.myHP;
        this.CoverType = coverType;
        this.RunorStrafe = runorStrafe;
        this.wayPointGroup = dynWaypoint.transform;
        // Sizing the array from the child count and guarding with i means every slot is filled
        // from the child transforms in hierarchy order before sorting.
        this.spawnPoints = new UnityEngine.GameObject[spawnPoint.GetChildCount()];
        int i = 0;
        foreach (UnityEngine.Transform child in spawnPoint)
        {
            if (i < spawnPoint.GetChildCount())
            {
                this.spawnPoints[i] = child.gameObject;
                i++;
            }
        }
        // Sorting by name with String.Compare makes the path order independent of hierarchy order.
        // Names compare character by character, so "P1", "P10", "P2" end up in that order, not
        // numeric order.
        System.Array.Sort(this.spawnPoints, (System.Comparison<UnityEngine.GameObject>)((UnityEngine.GameObject g1, UnityEngine.GameObject g2) => System.String.Compare(g1.name, g2.name)));
        this.currentPoint = 0;
        this.SpawnPoint = spawnPoint;
        this.GetComponent<UnityEngine.Animation>().Play("run");
        this.transform.position = this.spawnPoints[0].transform.position;
        // The soldier starts on point 0 and targets it, so the first movespawn sees distance 0 and
        // advances straight to point 1.
        this.TargetWaypoint = this.spawnPoints[0].transform;
        if ((bool)this.shadow)
            this.shadow.GetComponent<UnityEngine.Renderer>().enabled = true;
        UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.TargetWaypoint.transform.position - this.transform.position);
        this.transform.rotation = rotation;
        // Clearing working lets the next Update start movespawn.
        this.asiState = ASIState.MoveSpawn;
        this.working = false;
    }

    /// <summary>
    /// Advances along the spawn path after a point is reached. With 3 points, reaching points 0, 1
    /// and 2 moves currentPoint to 1, 2 and 3. At 3 the target stays on the last point, and the
    /// next arrival takes the else branch and switches to FindCover.
    /// </summary>
    public virtual void spawnPath()
    {
        if (this.currentPoint < this.spawnPoints.Length)
        {
            this.currentPoint++;
            // Reaching Length leaves the target on the last point. This defers the switch to
            // FindCover by one arrival.
            if (this.currentPoint == this.spawnPoints.Length)
                this.currentPoint = this.spawnPoints.Length;
            else
                this.TargetWaypoint = this.spawnPoints[this.currentPoint].transform;
        }
        else
        {
            this.asiState = ASIState.FindCover;
            this.working = false;
        }
    }

    /// <summary>
    /// Moves one frame toward the current spawn-path point and faces it. Once the distance reaches
    /// zero it calls spawnPath to pick the next point or leave the path.
    /// </summary>
    public virtual void movespawn()
    {
        float distance = UnityEngine.Vector3.Distance(this.transform.position, this.TargetWaypoint.transform.position);
        if (distance > (float)0)
        {
            // Dividing the Lerp factor by the distance turns it into a fixed step of
            // mySpeed*deltaTime units. With speed 5, deltaTime 0.02 and distance 4, t is 0.025 and
            // the step is 0.1 units. Near the end t exceeds 1, Lerp clamps it, and the soldier
            // lands on the target.
            this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, this.TargetWaypoint.transform.position, (UnityEngine.Time.deltaTime * (float)this.mySpeed) / distance);
            UnityEngine.Vector3 relativePos = this.TargetWaypoint.transform.position - this.transform.position;
            UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.TargetWaypoint.transform.position - this.transform.position);
            this.transform.rotation = rotation;
        }
        else
            this.spawnPath();
        this.working = false;
    }

    public virtual bool isAlive()
    {
        return this.Alive;
    }

    public virtual bool canISpawn()
    {
        return this.canSpawn;
    }

    /// <summary>
    /// Picks the first cover spot after the spawn path. The index is a random int from 0 up to but
    /// not including the child count. The method builds the name-sorted waypoint list, faces the
    /// chosen waypoint and plays the run animation, then hands off to moveTo.
    /// </summary>
    public virtual void firstCover()
    {
        int waypoint = UnityEngine.Random.Range(0, this.wayPointGroup.GetChildCount());
        this.oldCover = waypoint;
        this.dynamicPoints = new UnityEngine.GameObject[this.wayPointGroup.GetChildCount()];
        int i = 0;
        foreach (UnityEngine.Transform child in this.wayPointGroup)
        {
            if (i < this.wayPointGroup.GetChildCount())
            {
                this.dynamicPoints[i] = child.gameObject;
                i++;
            }
        }
        System.Array.Sort(this.dynamicPoints, (System.Comparison<UnityEngine.GameObject>)((UnityEngine.GameObject g1, UnityEngine.GameObject g2) => System.String.Compare(g1.name, g2.name)));
        // The name stored here decides every later pop-out, hurt and death animation at this
        // cover.
        this.waypointName = this.dynamicPoints[waypoint].gameObject.name;
        this.TargetWaypoint = this.dynamicPoints[waypoint].transform;
        UnityEngine.Vector3 relativePos = this.TargetWaypoint.transform.position - this.transform.position;
        UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.TargetWaypoint.transform.position - this.transform.position);
        this.transform.rotation = rotation;
        this.GetComponent<UnityEngine.Animation>().Play("run");
        this.asiState = ASIState.MoveTo;
        this.working = false;
    }

    /// <summary>
    /// Chooses another cover. If the roll equals the current cover, the soldier stays and goes back
    /// into cover through InCover. Otherwise a crouching soldier first plays the stand-up clip
    /// (only while alive) and waits its length. The soldier then faces the new waypoint and runs
    /// there, or strafes there while facing the target.
    /// </summary>
    public virtual System.Collections.IEnumerator newCover()
    {
        int waypoint = UnityEngine.Random.Range(0, this.wayPointGroup.GetChildCount());
        // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1.
        this.RunorStrafe = UnityEngine.Random.Range(0, 2);
        this.dynamicPoints = new UnityEngine.GameObject[this.wayPointGroup.GetChildCount()];
        int index = 0;
        foreach (UnityEngine.Transform child in this.wayPointGroup)
        {
            if (index < this.wayPointGroup.GetChildCount())
            {
                this.dynamicPoints[index] = child.gameObject;
                index++;
            }
        }
        System.Array.Sort(this.dynamicPoints, (System.Comparison<UnityEngine.GameObject>)((UnityEngine.GameObject g1, UnityEngine.GameObject g2) => System.String.Compare(g1.name, g2.name)));
        // Matching the previous index means no move is needed. This comparison is the only thing
        // that sends the soldier to InCover without passing through moveTo.
        if (this.oldCover != waypoint)
        {
            this.waypointName = this.dynamicPoints[waypoint].gameObject.name;
            this.TargetWaypoint = this.dynamicPoints[waypoint].transform;
            if (this.myPosition == "crouch")
            {
                if (this.Alive)
                {
                    this.GetComponent<UnityEngine.Animation>().Play("crouch_cnt_oc");
                    yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["crouch_cnt_oc"].length);
                }
                this.myPosition = "stand";
            }
            this.oldCover = waypoint;
            UnityEngine.Vector3 relativePos = this.TargetWaypoint.transform.position - this.transform.position;
            UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(this.TargetWaypoint.transform.position - this.transform.position);
            this.transform.rotation = rotation;
            // Strafing turns the soldier toward the target after it has faced the waypoint. moveTo
            // changes only position, so it slides sideways while facing the target.
            if (this.RunorStrafe == 1)
            {
                this.lookAtPlayer();
                this.GetComponent<UnityEngine.Animation>().Play("strafe");
                this.asiState = ASIState.MoveTo;
                this.working = false;
            }
            else
            {
                this.GetComponent<UnityEngine.Animation>().Play("run");
                this.asiState = ASIState.MoveTo;
                this.working = false;
            }
        }
        else
        {
            this.asiState = ASIState.InCover;
            this.working = false;
        }
    }

    /// <summary>
    /// Steps toward TargetWaypoint with the same fixed-step Lerp as movespawn, without turning.
    /// Arrival sets InCover, which starts goToCover.
    /// </summary>
    public virtual void moveTo()
    {
        float distance = UnityEngine.Vector3.Distance(this.transform.position, this.TargetWaypoint.transform.position);
        if (distance > (float)0)
            this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, this.TargetWaypoint.transform.position, (UnityEngine.Time.deltaTime * (float)this.mySpeed) / distance);
        else
        {
            this.asiState = ASIState.InCover;
        }
        this.working = false;
    }

    /// <summary>
    /// One pop-out cycle at the current cover. It waits a random time between minWait and maxWait,
    /// then plays the come-out clip for the waypoint name, fires a burst if shootRay allows, and
    /// plays the back-into-cover clip. Each clip is awaited by polling IsPlaying every frame. While
    /// alive it then moves on to NewCover.
    /// </summary>
    public virtual System.Collections.IEnumerator stopAndPop()
    {
        // Random.Range with float bounds can return any value between the two limits, including
        // both ends.
        float waitforit = UnityEngine.Random.Range(this.minWait, this.maxWait);
        if (this.Alive)
            yield return new UnityEngine.WaitForSeconds(waitforit);
        if (this.waypointName == "WayPointLtC")
        {
            this.myPosition = "crouch";
            this.deathOffset = -0.4F;
            this.GetComponent<UnityEngine.Animation>().Play("crouch_lt_oc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_lt_oc"))
                yield return null;
            this.myPosition = "crouch";
            if (this.shootRay())
            {
                this.GetComponent<UnityEngine.Animation>().Play("crouch_lt_shooting");
                // shootBullet runs as its own coroutine, so the burst is timed independently of
                // the animation. It ends only when its shot count is used up or StopAllCoroutines
                // runs in die, explode or the IsHurt dispatch.
                this.StartCoroutine(this.shootBullet((float)0, 0.2F, 3));
                while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_lt_shooting"))
                    yield return null;
            }
            this.GetComponent<UnityEngine.Animation>().Play("crouch_lt_tc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_lt_tc"))
                yield return null;
            this.myPosition = "crouch";
        }
        // The two exposed crouch spots skip the shootRay check and the back-into-cover clip. Their
        // long bursts (300 and 200 shots at 0.2 s) keep firing until a stop. ishurt also kills the
        // soldier at once at these spots.
        if (this.waypointName == "WayPointLtCR")
        {
            this.myPosition = "crouchrl";
            this.deathOffset = -0.4F;
            this.GetComponent<UnityEngine.Animation>().Play("crouch_lt_r_oc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_lt_r_oc"))
                yield return null;
            this.myPosition = "crouchrl";
            this.GetComponent<UnityEngine.Animation>().Play("crouch_lt_r_shooting");
            this.StartCoroutine(this.shootBullet((float)0, 0.2F, 300));
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_lt_r_shooting"))
                yield return null;
        }
        if (this.waypointName == "WayPointRtCR")
        {
            this.myPosition = "crouchrr";
            this.deathOffset = -0.4F;
            this.GetComponent<UnityEngine.Animation>().Play("crouch_rt_r_oc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_rt_r_oc"))
                yield return null;
            this.myPosition = "crouchrr";
            this.GetComponent<UnityEngine.Animation>().Play("crouch_rt_r_shooting");
            this.StartCoroutine(this.shootBullet((float)0, 0.2F, 200));
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_rt_r_shooting"))
                yield return null;
        }
        if (this.waypointName == "WayPointLt")
        {
            this.myPosition = "stand";
            this.deathOffset = -0.4F;
            this.GetComponent<UnityEngine.Animation>().Play("stand_lt_oc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("stand_lt_oc"))
                yield return null;
            this.myPosition = "stand";
            if (this.shootRay())
            {
                this.GetComponent<UnityEngine.Animation>().Play("stand_lt_shooting");
                this.StartCoroutine(this.shootBullet((float)0, 0.2F, 3));
                while (this.GetComponent<UnityEngine.Animation>().IsPlaying("stand_lt_shooting"))
                    yield return null;
            }
            this.GetComponent<UnityEngine.Animation>().Play("stand_lt_tc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("stand_lt_tc"))
                yield return null;
            this.myPosition = "stand";
        }
        if (this.waypointName == "WayPointRt")
        {
            this.myPosition = "stand";
            this.deathOffset = 0.7F;
            this.GetComponent<UnityEngine.Animation>().Play("stand_rt_oc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("stand_rt_oc"))
                yield return null;
            this.myPosition = "stand";
            if (this.shootRay())
            {
                this.GetComponent<UnityEngine.Animation>().Play("stand_rt_shooting");
                this.StartCoroutine(this.shootBullet(0.1F, 0.2F, 4));
                while (this.GetComponent<UnityEngine.Animation>().IsPlaying("stand_rt_shooting"))
                    yield return null;
            }
            this.GetComponent<UnityEngine.Animation>().Play("stand_rt_tc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("stand_rt_tc"))
                yield return null;
            this.myPosition = "stand";
        }
        if (this.waypointName == "WayPointRtC")
        {
            this.myPosition = "crouch";
            this.deathOffset = 0.7F;
            this.GetComponent<UnityEngine.Animation>().Play("crouch_rt_oc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_rt_oc"))
                yield return null;
            this.myPosition = "crouch";
            if (this.shootRay())
            {
                this.GetComponent<UnityEngine.Animation>().Play("crouch_rt_shooting");
                this.StartCoroutine(this.shootBullet(0.1F, 0.2F, 4));
                while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_rt_shooting"))
                    yield return null;
            }
            this.GetComponent<UnityEngine.Animation>().Play("crouch_rt_tc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_rt_tc"))
                yield return null;
            this.myPosition = "crouch";
        }
        // The center spot is entered crouched but marked "stand" while shooting, so a hit during
        // the burst uses the standing hurt clips.
        if (this.waypointName == "WayPointCnt")
        {
            this.myPosition = "crouch";
            this.deathOffset = (float)0;
            this.GetComponent<UnityEngine.Animation>().Play("crouch_cnt_oc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_cnt_oc"))
                yield return null;
            this.myPosition = "stand";
            if (this.shootRay())
            {
                this.GetComponent<UnityEngine.Animation>().Play("crouch_cnt_shooting");
                this.StartCoroutine(this.shootBullet(0.1F, 0.2F, 4));
                while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_cnt_shooting"))
                    yield return null;
            }
            this.GetComponent<UnityEngine.Animation>().Play("crouch_cnt_tc");
            while (this.GetComponent<UnityEngine.Animation>().IsPlaying("crouch_cnt_tc"))
                yield return null;
            this.myPosition = "crouch";
        }
        // A soldier killed mid-cycle keeps the dying state set by die or explode instead of being
        // sent back to cover.
        if (this.Alive)
            this.asiState = ASIState.NewCover;
        this.working = false;
    }

    /// <summary>
    /// Fires numberofShots bullets through the bullet manager at MyTarget, with a muzzle flash and
    /// sound for each. It waits iniDelay once, then waits fireDelay before every shot. For (0.1,
    /// 0.2, 4) the shots land at about 0.3, 0.5, 0.7 and 0.9 seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots)
    {
        UnityEngine.Debug.Log("shooting");
        yield return new UnityEngine.WaitForSeconds(iniDelay);
        for (int x = 0; x < numberofShots; x++)
        {
            UnityEngine.Debug.Log("Shooting Bullet " + x);
            yield return new UnityEngine.WaitForSeconds(fireDelay);
            ((EnemyBullets)this.bulletManager.GetComponent(typeof(EnemyBullets))).shoot(this.gunMuzzle, this.MyTarget);
            ((muzzleflash)this.muzzleFlash.GetComponent(typeof(muzzleflash))).fireOnce();
            this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.mgSfx);
        }
    }

    public virtual void SetTarget(UnityEngine.GameObject target)
    {
        this.MyTarget = target;
    }

    /// <summary>
    /// Depth-first search of the child hierarchy for a transform named "bullet". When nothing
    /// matches it returns the transform it was given, which is why each recursive result is checked
    /// by name before being returned.
    /// </summary>
    public virtual UnityEngine.Transform findBone(UnityEngine.Transform parent)
    {
        foreach (UnityEngine.Transform t in parent)
        {
            if (t.name == "bullet")
                return t;
            UnityEngine.Transform found = this.findBone(t);
            if (found.name == "bullet")
                return found;
        }
        return parent;
    }

    /// <summary>
    /// Turns to face the target around the vertical axis only. Zeroing y keeps the soldier upright
    /// when the target is higher or lower.
    /// </summary>
    public virtual void lookAtPlayer()
    {
        UnityEngine.Vector3 relativePos = this.MyTarget.transform.position - this.transform.position;
        relativePos.y = (float)0;
        UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(relativePos);
        this.transform.rotation = rotation;
    }

    /// <summary>
    /// Settles into the current cover. Standing at a center or crouch spot plays the crouch-down
    /// clip. Right and left standing spots play their in-cover clips. Each clip is awaited for its
    /// full length. The soldier then faces the target and switches to Shooting, which starts
    /// stopAndPop.
    /// </summary>
    public virtual System.Collections.IEnumerator goToCover()
    {
        UnityEngine.Debug.Log("Going to Cover");
        if (this.myPosition == "stand")
        {
            if (this.waypointName == "WayPointCnt" || this.waypointName == "WayPointLtC" || this.waypointName == "WayPointRtC")
            {
                this.GetComponent<UnityEngine.Animation>().Play("crouch_cnt_tc");
                yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["crouch_cnt_tc"].length);
                this.myPosition = "crouch";
            }
        }
        if (this.waypointName == "WayPointRt")
        {
            this.GetComponent<UnityEngine.Animation>().Play("stand_rt_ic");
            yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["stand_rt_ic"].length);
            this.myPosition = "stand";
        }
        if (this.waypointName == "WayPointLt")
        {
            this.GetComponent<UnityEngine.Animation>().Play("stand_lt_ic");
            yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["stand_lt_ic"].length);
            this.myPosition = "stand";
        }
        this.lookAtPlayer();
        this.asiState = ASIState.Shooting;
        this.working = false;
    }

    /// <summary>
    /// Entry point for a hit. type 1 means a headshot and 2 means a body hit, both read later by
    /// isDying. The isHurt guard ignores further hits until ishurt finishes. Clearing working lets
    /// Update stop every running coroutine and start ishurt on the next frame.
    /// </summary>
    public virtual void death(int type)
    {
        if (!this.isHurt)
        {
            this.deathType = type;
            this.isHurt = true;
            this.asiState = ASIState.IsHurt;
            this.working = false;
        }
    }

    /// <summary>
    /// Applies one hit of 25 damage. At the exposed crouch spots, or when HP falls to 0 or below,
    /// it hands off to die. Otherwise it plays a random hurt sound, snaps the root to the model's
    /// horizontal position, and plays a hurt clip chosen by stance and waypoint. It then clears
    /// isHurt and returns to cover through InCover.
    /// </summary>
    public virtual System.Collections.IEnumerator ishurt()
    {
        UnityEngine.Debug.Log("Soldier HIT!");
        // From the default 50 HP, the first hit leaves 25 and the second reaches 0 and kills.
        this.HP = this.HP - 25;
        if (this.waypointName == "WayPointRtCR" || this.waypointName == "WayPointLtCR")
        {
            this.HP = 0;
            this.die();
            yield break;
        }
        if (this.HP <= 0)
        {
            this.die();
            yield break;
        }
        // Random.Range with int bounds excludes the upper bound, so any index into hurtSfx is
        // valid when the array is non-empty.
        int rndsfx = UnityEngine.Random.Range(0, this.hurtSfx.Length);
        this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.hurtSfx[rndsfx]);
        // Copying the model's world x and z onto the root aligns the root with where the animated
        // model currently stands, so the next clip starts from there. The y value is left
        // unchanged.
        float xa = this.soldiermodel.transform.position.x;
        UnityEngine.Vector3 pos = this.transform.position;
        pos.x = xa;
        this.transform.position = pos;
        float za = this.soldiermodel.transform.position.z;
        UnityEngine.Vector3 posr = this.transform.position;
        posr.z = za;
        this.transform.position = posr;
        if (this.myPosition == "stand")
        {
            if (this.waypointName == "WayPointCnt")
                this.hurtAni = "stand_hurt_cnt";
            if (this.waypointName == "WayPointRt")
                this.hurtAni = "stand_hurt_rt";
            if (this.waypointName == "WayPointLt")
                this.hurtAni = "stand_hurt_lt";
        }
        if (this.myPosition == "crouch")
        {
            if (this.waypointName == "WayPointCntC" || this.waypointName == "WayPointCnt")
                this.hurtAni = "stand_hurt_cnt";
            if (this.waypointName == "WayPointRtC")
                this.hurtAni = "crouch_hurt_rt";
            if (this.waypointName == "WayPointLtC")
                this.hurtAni = "crouch_hurt_lt";
        }
        this.GetComponent<UnityEngine.Animation>().Play(this.hurtAni);
        while (this.GetComponent<UnityEngine.Animation>().IsPlaying(this.hurtAni))
            yield return null;
        this.isHurt = false;
        this.asiState = ASIState.InCover;
        this.working = false;
    }

    /// <summary>
    /// Ends the life. It hides the shadow, stops every coroutine including any running burst, and
    /// clears Alive. It then adds one to the kill count, plays a random death sound and sets
    /// IsDying so isDying plays the death animation.
    /// </summary>
    public virtual void die()
    {
        if ((UnityEngine.Object)this.shadow != (UnityEngine.Object)null)
            this.shadow.GetComponent<UnityEngine.Renderer>().enabled = false;
        this.StopAllCoroutines();
        this.Alive = false;
        if (!this.Alive)
        {
            GGF.TotalKills++;
            UnityEngine.Debug.Log("Advanced Soldier is dead, boo hoo.");
            int r = UnityEngine.Random.Range(0, this.deathSfx.Length);
            this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.deathSfx[r]);
            this.asiState = ASIState.IsDying;
            this.working = false;
        }
    }

    /// <summary>
    /// Decides whether a pop-out fires. The int roll gives 1 or 2. On 1 it returns true without any
    /// test. On 2 it returns the result of Physics.Linecast from a point 1 unit up and 0.5 back
    /// along world z to the target's position. The target position is also kept in forwardpos for
    /// the debug line in Update.
    /// </summary>
    public virtual bool shootRay()
    {
        int random = UnityEngine.Random.Range(1, 3);
        this.forwardpos = this.MyTarget.transform.position;
        if (random == 2)
        {
            if (!UnityEngine.Physics.Linecast(new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y + 1.0F, this.transform.position.z - 0.5F), this.forwardpos))
            {
                UnityEngine.Debug.Log("I'm hitting something in front of me");
                return false;
            }
            else
                return true;
        }
        else
            return true;
    }

    /// <summary>
    /// Gibs the soldier. It stops all coroutines, and if the soldier was still alive it moves the
    /// gib object here and splats it. The soldier is then parked at spawnPos and set to IsDying, so
    /// the death sequence runs at the parked position.
    /// </summary>
    public virtual void explode()
    {
        UnityEngine.Debug.Log("gib's ahoy!");
        this.StopAllCoroutines();
        if (this.Alive)
        {
            this.Gib.transform.position = this.transform.position;
            ((Gibs)this.Gib.gameObject.GetComponent(typeof(Gibs))).splat();
        }
        this.Alive = false;
        this.transform.position = this.spawnPos;
        this.asiState = ASIState.IsDying;
        this.working = false;
    }

    /// <summary>
    /// Plays a death animation and then sets IsDead. rnddeath is 1 to 3 (the upper bound is
    /// excluded), giving clip suffixes "_01" to "_03". deathType 2 picks a clip from stance and
    /// waypoint. deathType 1 counts a headshot and plays the blood effect, splat sound and headshot
    /// clip.
    /// </summary>
    public virtual System.Collections.IEnumerator isDying()
    {
        int rnddeath = UnityEngine.Random.Range(1, 4);
        // Same root-to-model snap as in ishurt, so the death clip starts where the model last
        // stood.
        float xa = this.soldiermodel.transform.position.x;
        UnityEngine.Vector3 pos = this.transform.position;
        pos.x = xa;
        this.transform.position = pos;
        float za = this.soldiermodel.transform.position.z;
        UnityEngine.Vector3 posr = this.transform.position;
        posr.z = za;
        this.transform.position = posr;
        if (this.deathType == 2)
        {
            if (this.myPosition == "stand")
            {
                this.GetComponent<UnityEngine.Animation>().Play("stand_cnt_death_0" + rnddeath);
                yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["stand_cnt_death_0" + rnddeath].length);
            }
            // The exposed crouch spots have a single death clip each, so the random suffix is not
            // used here.
            if (this.myPosition == "crouchrl" && this.waypointName == "WayPointLtCR")
            {
                this.GetComponent<UnityEngine.Animation>().Play("crouch_lt_r_death_01");
                yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["crouch_lt_r_death_01"].length);
            }
            if (this.myPosition == "crouchrr" && this.waypointName == "WayPointRtCR")
            {
                this.GetComponent<UnityEngine.Animation>().Play("crouch_rt_r_death_01");
                yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["crouch_rt_r_death_01"].length);
            }
            if (this.myPosition == "crouch")
            {
                if (this.waypointName == "WayPointRtC")
                {
                    this.GetComponent<UnityEngine.Animation>().Play("crouch_rt_death_0" + rnddeath);
                    yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["crouch_rt_death_0" + rnddeath].length);
                }
                if (this.waypointName == "WayPointLtC")
                {
                    this.GetComponent<UnityEngine.Animation>().Play("crouch_lt_death_0" + rnddeath);
                    yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["crouch_lt_death_0" + rnddeath].length);
                }
                if (this.waypointName == "WayPointCnt")
                {
                    this.GetComponent<UnityEngine.Animation>().Play("stand_cnt_death_0" + rnddeath);
                    yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["stand_cnt_death_0" + rnddeath].length);
                }
                if (this.waypointName == "WayPointCntC")
                {
                    this.GetComponent<UnityEngine.Animation>().Play("crouch_cnt_death_0" + rnddeath);
                    yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["crouch_cnt_death_0" + rnddeath].length);
                }
            }
        }
        if (this.deathType == 1)
        {
            GGF.HeadShots++;
            ((muzzleflash)this.headshotBlood.GetComponent(typeof(muzzleflash))).fireOnce();
            this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.splatSfx);
            this.GetComponent<UnityEngine.Animation>().Play("death_headshot");
            yield return new UnityEngine.WaitForSeconds(this.GetComponent<UnityEngine.Animation>()["death_headshot"].length);
        }
        this.asiState = ASIState.IsDead;
        this.working = false;
    }

    /// <summary>
    /// Parks the soldier at spawnPos and allows respawning. It does not clear working, so Update
    /// stops dispatching after this single call until reSpawn or reStart clears it.
    /// </summary>
    public virtual void isDead()
    {
        this.transform.position = this.spawnPos;
        UnityEngine.Debug.Log("Im Dead");
        if (!this.canSpawn)
            this.canSpawn = true;
    }

    /// <summary>
    /// Takes the object tagged MainCamera as the target and records the starting position as the
    /// parking spot. It starts idle with spawning allowed, waiting for reSpawn.
    /// </summary>
    public virtual void Start()
    {
        this.MyTarget = UnityEngine.GameObject.FindWithTag("MainCamera");
        this.Alive = false;
        this.canSpawn = true;
        this.asiState = ASIState.DoNothing;
        this.spawnPos = this.transform.position;
    }

    /// <summary>
    /// Returns the soldier to idle with spawning allowed. Clearing working lets the DoNothing state
    /// be dispatched, which does nothing.
    /// </summary>
    public virtual void reStart()
    {
        this.Alive = false;
        this.canSpawn = true;
        this.asiState = ASIState.DoNothing;
        this.working = false;
    }

    /// <summary>
    /// Fallback that allows respawning three seconds after Update starts it, for a soldier that is
    /// not alive and not yet allowed to spawn.
    /// </summary>
    public virtual System.Collections.IEnumerator checkForReset()
    {
        yield return new UnityEngine.WaitForSeconds(3F);
        this.canSpawn = true;
        this.checking = false;
    }

    /// <summary>
    /// Runs the reset check and then dispatches at most one state handler per frame. A handler is
    /// dispatched only when the previous one has cleared working. The coroutine handlers run on
    /// over later frames, and the dispatcher waits for them to clear working.
    /// </summary>
    public virtual void Update()
    {
        // reSpawn sets Alive and clears canSpawn, so this only fires after a death that has not
        // yet reached isDead. The checking flag prevents a new timer from starting every frame.
        if (!this.Alive && !this.canSpawn && !this.checking)
        {
            this.checking = true;
            this.StartCoroutine(this.checkForReset());
        }
        UnityEngine.Debug.DrawLine(new UnityEngine.Vector3(this.transform.position.x, this.transform.localPosition.y + 1.0F, this.transform.localPosition.z - 0.5F), this.forwardpos, UnityEngine.Color.red);
        if (!this.working)
        {
            this.working = true;
            ASIState state = this.asiState;
            if (state == ASIState.FindCover)
            {
                this.StartCoroutine("firstCover");
            }
            else if (state == ASIState.Shooting)
            {
                this.StartCoroutine("stopAndPop");
            }
            else if (state == ASIState.MoveTo)
            {
                this.StartCoroutine("moveTo");
            }
            else if (state == ASIState.InCover)
            {
                this.StartCoroutine("goToCover");
            }
            else if (state == ASIState.IsHurt)
            {
                // Stopping every coroutine first cuts off a running pop-out, move or burst, so the
                // hurt sequence does not race with it.
                this.StopAllCoroutines();
                this.StartCoroutine("ishurt");
            }
            else if (state == ASIState.IsDying)
            {
                // The dying sequence is started by reference, while the other handlers are started
                // by name.
                this.StartCoroutine(this.isDying());
            }
            else if (state == ASIState.NewCover)
            {
                this.StartCoroutine("newCover");
            }
            else if (state == ASIState.MoveSpawn)
            {
                this.StartCoroutine("movespawn");
            }
            else if (state == ASIState.IsDead)
            {
                this.isDead();
                UnityEngine.Debug.Log("State IsDead fired off");
            }
            else if (state == ASIState.DoNothing)
            {
            }
        }
    }

    public virtual void Main()
    {
    }
}
