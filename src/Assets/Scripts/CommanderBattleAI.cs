/*
 * Drives a boss enemy as a state machine. Update reads coState and, whenever the working flag is
 * clear, sets it and starts the matching behaviour coroutine; each behaviour ends by choosing the
 * next state and clearing working, so the next frame dispatches that state. Idle walks a looping
 * AISequence to pick one of five attacks, and each attack plays open, fire and close animations,
 * most of them firing bullets through a separate coroutine. Outside calls to Hurt and gameOver
 * break into the loop by setting a state and clearing working; the hurt path costs HP, sets the
 * global checkpoint and moves the boss to the next name-sorted waypoint. Alongside this, CountDown
 * ticks a seconds counter that can cut in with one of six taunt cutscenes, and at zero HP the boss
 * dies and the win scene loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CommanderBattleAI : MonoBehaviour {
    public AudioClip hitCole1;
    public AudioClip hitCole2;
    public AudioClip hitCole3;
    public AudioClip hit1;
    public AudioClip hit2;
    public AudioClip hit3;
    public AudioClip hit4;
    public AudioClip hit5;
    public AudioClip hit6;
    public AudioClip Taunt1;
    public AudioClip Taunt2;
    public AudioClip Taunt3;
    public AudioClip Taunt4;
    public AudioClip Taunt5;
    public AudioClip Taunt6;
    public AudioClip Taunt7;
    public AudioClip mgSfx;
    public AudioClip relicSfx;
    public AudioClip clearSfx;
    public GameObject shadow;
    public GameObject GameCamera;
    public GameObject PlayerBox;
    public GameObject PlayerDollyScript;
    public int NextCheckPoint = 4;
    public GameObject muzzleFlash;
    public Transform GunMuzzle;
    public GameObject RelicPoint;
    public GameObject bulletManager;
    public GameObject Relic;
    /// <summary>
    /// Number of waypoint children found in Start; IsHurt wraps currentPoint back to 0 once it
    /// reaches this count minus one.
    /// </summary>
    public int totalPointCount;
    /// <summary>
    /// Index into the name-sorted waypoint array; it must be below the child count when Start runs,
    /// since Start reads dynamicPoints[currentPoint].
    /// </summary>
    public int currentPoint;
    public Transform Dolly;
    public bool Alive = true;
    /// <summary>
    /// Boss hit points; copied into GGF.BossHealth in Start and after every hit, and each accepted
    /// hit takes one away.
    /// </summary>
    public int HP = 6;
    public int mySpeed = 6;
    /// <summary>
    /// Open only while the boss is out of cover; Hurt ignores calls while it is false, and IsHurt
    /// closes it at once so one exposure costs at most one HP.
    /// </summary>
    public bool HitBoxActive = false;
    public Transform CutTarget;
    public Transform CutDolly;
    /// <summary>
    /// Seconds left on the fight clock, counted down by CountDown and reset from
    /// CommanderElevatorAI after each cutscene; the taunt windows are measured in these seconds.
    /// </summary>
    public int secs = 260;
    public float timer;
    /// <summary>
    /// True during the Idle cover loop and the opening draw; a taunt cutscene may only start while
    /// it is true.
    /// </summary>
    public bool InCover = true;
    /// <summary>
    /// Set to "girl" or "nogirl" by the attack routines and read by IsHurt to choose the matching
    /// hit animation.
    /// </summary>
    public string sequence = "girl";
    public GameObject[] Battles;
    public int currentBattle;
    Transform TargetWaypoint;
    Transform oldWayPoint;
    public Transform wayPointGroup;
    GameObject[] dynamicPoints;
    /// <summary>
    /// Current behaviour; Update dispatches it only when working is false.
    /// </summary>
    private COState coState = COState.Draw;
    public int randomWaitTime;
    public bool hitGirl;
    /// <summary>
    /// Looping script of attack codes 1 to 5 read by Idle; any other value leaves the state at
    /// Idle, so the cover wait repeats.
    /// </summary>
    public int[] AISequence;
    /// <summary>
    /// Index of the last AISequence entry used; Idle advances it before reading, so the first
    /// attack comes from entry 1 when the array has more than one entry.
    /// </summary>
    public int id;
    public int rnd = 1;
    public bool isHurt;
    /// <summary>
    /// Number of the next taunt cutscene, 1 to 6; CountDown plays taunt N only while this equals N,
    /// so each taunt plays at most once and in order.
    /// </summary>
    public int CutSceneCount = 1;

    /// <summary>
    /// Cleared when a behaviour finishes or a state is forced; Update sets it before starting a
    /// behaviour, so each state change leads to a single dispatch.
    /// </summary>
    public bool working = false;
    // Use this for initialization
    public virtual void Start(){ //virtual to override
        // Publishes the starting HP and raises the boss-fight flag before anything else reads
        // them.
        GGF.BossHealth = HP;
        GGF.BossBattle = true;
        Debug.Log("Start");
        lookAtPlayer();
        Debug.Log("Look at player... ");
        Debug.Log("Activated Battles");
        int waypointCount = 0;
        // Collects the direct children of wayPointGroup; foreach over a Transform walks its
        // children in hierarchy order, and the guard keeps writes inside the array.
        dynamicPoints = new GameObject[wayPointGroup.GetChildCount()];   //creates an array
        foreach (Transform t in wayPointGroup) {
            if (waypointCount < wayPointGroup.GetChildCount()) {
                dynamicPoints[waypointCount] = t.gameObject;
                waypointCount++;
            }
        }
        // Waypoint order comes from names compared with String.Compare, not from the hierarchy, so
        // for example wp10 sorts before wp2.
        System.Array.Sort(dynamicPoints, delegate(GameObject g1, GameObject g2) { return System.String.Compare(g1.name, g2.name); });
        totalPointCount = waypointCount;
        TargetWaypoint = dynamicPoints[currentPoint].transform;
        // Starts the first battle's clone spawner; Battles must hold at least one entry.
        Battles[0].GetComponent<commanderCloneSpawner>().Activate();
        // The fight opens with the draw routine, and clearing working lets the first Update
        // dispatch it.
        coState = COState.Draw;
        working = false;
    }

    public virtual void moveTo(){   //virtual to override
        Debug.Log("Commander Moving");
        // step is the distance still left to the waypoint.
        float step = Vector3.Distance(transform.position, TargetWaypoint.transform.position);

        // Lerp clamps its fraction to 1, so once the boss is within one frame's travel it lands
        // exactly on the waypoint; the next call then sees a distance of 0 and switches to Idle.
        if (step <= 0) {
            coState = COState.Idle;
        }else {
            // Dividing by the distance turns the Lerp fraction into a fixed speed: with 12 units
            // left, mySpeed 6 and a 0.02 s frame the fraction is 0.01, which moves 0.12 units,
            // i.e. mySpeed times the frame time.
            transform.position = Vector3.Lerp(transform.position, TargetWaypoint.transform.position, Time.deltaTime * mySpeed / step);
        }
        // Clears working on every call, so Update runs moveTo again next frame until the switch to
        // Idle.
        working = false;

    }
    public virtual void gameOver(){   //virtual to override
        Debug.Log("Game Over Function Started");

        // hitGirl makes this one-shot, so the girl death sequence can only start once.
        if (hitGirl == false) {
            coState = COState.ShotGirl;
            hitGirl = true;
            working = false;
        }
    }
    public virtual IEnumerator girlDying(){
        Debug.Log("Girl Dying Function Started");
        GetComponent<AudioSource>().PlayOneShot(hitCole1);
        GetComponent<Animation>().Play("death_girl");  //cameragirl animation

        // Waits the clip's full length before handing on to girlisDead, which Update runs as a
        // plain call.
        yield return new WaitForSeconds(GetComponent<Animation>()["death_girl"].length);
        Debug.Log("Girl death animation over, moving to girl dead function..");
        coState = COState.girlisDead;
        working = false;
    }
    public virtual void girlIsDead(){
        Debug.Log("Girl is dead function started");
        GameCamera.GetComponent<CommanderElevatorAI>().setTime(0);
        GGF.DeathMessage = "You shot the girl!";
        StartCoroutine(PlayerBox.GetComponent<playerHitBox>().playerHurt(0.1f, false, 9));
        // DoNothing is final: Update sets working once for it and no code here clears it again, so
        // the AI stops.
        coState = COState.DoNothing;
        working = false;
    }
    public virtual IEnumerator Idle(){
        // Back in cover: the boss cannot be hit, and the hurt latch is reset so the next exposure
        // can take a hit.
        InCover = true;
        HitBoxActive = false;
        isHurt = false;
        GetComponent<Animation>().Play("ic_with_girl");
        yield return new WaitForSeconds(GetComponent<Animation>()["ic_with_girl"].length);

        // Random.Range with int arguments excludes the top value, so the extra wait is 1 to 4
        // whole seconds.
        randomWaitTime = Random.Range(1,5);
        yield return new WaitForSeconds(randomWaitTime);
        // Wraps id through AISequence: with 3 entries it goes 1, 2, 0, 1 and so on. An empty array
        // leaves id at 0 and the read below throws, so AISequence must not be empty.
        if(id < AISequence.Length - 1){
            id = id + 1;
        }else{
            id = 0;
        }
        // Turns to face the camera just before stepping out to attack.
        lookAtPlayer();
        rnd = AISequence[id];
        if (rnd == 1) {
            coState = COState.ShootWGirl;
        } else if (rnd == 2) {
            coState = COState.ShootNoGirl;
        } else if(rnd == 3) {
            coState = COState.BlindFire;
        } else if (rnd== 4) {
            coState = COState.CrouchedFire;
        } else if (rnd == 5) {
            coState = COState.ShootRelic;
        }
        // The hitbox opens here, as the attack starts, and stays open until a hit lands or the
        // boss returns to Idle.
        HitBoxActive = true;
        InCover = false;
        working = false;
    }
    public virtual void Hurt(){
        // Hits while in cover are ignored. An accepted hit forces the state and clears working, so
        // on the next Update the isHurt case stops whatever behaviour is running and starts
        // IsHurt.
        if (HitBoxActive) {
            coState = COState.isHurt;
            working = false;
        }
    }
    public virtual void StopIt(){
        // Used by the CoolOff state, after all coroutines are stopped, to restart the cover loop.
        coState = COState.Idle;
        working = false;
    }


    public virtual IEnumerator IsHurt(){

            // The isHurt latch, cleared only in Idle, keeps a second trigger from costing another
            // HP before the boss is back in cover.
            if (isHurt == false)
            {
                // Turns the player's gun back on, since the StopAllCoroutines before this may have
                // cut off a disableGun routine before it re-enabled the gun.
                GameCamera.GetComponent<Gun>().ToggleOn();
                isHurt = true;
                HitBoxActive = false;
                HP--;
                StartCoroutine(GameCamera.GetComponent<WhiteGlow>().Fade(1, false, false));
                GGF.BossHealth = HP;
                //check if dead
                if (HP <= 0)
                {
                    // death stops all coroutines and moves the state to IsDying.
                    death();
                    working = false;
                }
                // Maps the remaining HP to a global checkpoint and a hit sound. With the default
                // HP of 6, the first hit leaves 5 (checkpoint 2) and the fifth leaves 1
                // (checkpoint 14); HP 6 is only reached if HP starts above 6.
                if (HP == 6) {
                    GetComponent<AudioSource>().PlayOneShot(hit1);
                    GGF.CheckPoint = 2;
                }else if (HP == 5) {
                    GGF.CheckPoint = 2;
                    GetComponent<AudioSource>().PlayOneShot(hit2);
                } else if (HP == 4) {
                    GGF.CheckPoint = 3;
                    GetComponent<AudioSource>().PlayOneShot(hit6);
                } else if (HP == 3) {
                    GGF.CheckPoint = 6;
                    GetComponent<AudioSource>().PlayOneShot(hit4);
                } else if (HP == 2) {
                    GGF.CheckPoint = 10;
                    GetComponent<AudioSource>().PlayOneShot(hit5);
                } else if (HP == 1) {
                    GGF.CheckPoint = 14;
                    GetComponent<AudioSource>().PlayOneShot(hit3);
                }
                // Picks the hit clip that matches the pose the last attack left the boss in.
                if(sequence == "girl")
                {
                    GetComponent<Animation>().Play("hit_with_girl");
                    yield return new WaitForSeconds(GetComponent<Animation>()["hit_with_girl"].length);
                }
                else {
                    GetComponent<Animation>().Play("hit_without_girl");
                    yield return new WaitForSeconds(GetComponent<Animation>()["hit_without_girl"].length);
                }
                
                yield return new WaitForSeconds(0.9f);
                // Advances the player's stop-and-pop path in step with the boss moving to its next
                // waypoint.
                PlayerDollyScript.GetComponent<StopAndPopPath>().triggerNext();
                Debug.Log("Commanders Current Point " + currentPoint);
                //move to next way point
                if (currentPoint < totalPointCount - 1)
                {
                    currentPoint++;
                    TargetWaypoint = dynamicPoints[currentPoint].transform;
                }
                else
                {
                    currentPoint = 0;
                    TargetWaypoint = dynamicPoints[currentPoint].transform;
                }

                // MoveTo then runs moveTo each frame until the waypoint is reached, after which
                // Idle restarts the cycle.
                coState = COState.MoveTo;
                working = false;
            }
    }
    public virtual void MoveCQ(){
        // Forces a move toward the current TargetWaypoint without changing which waypoint it is.
        coState = COState.MoveTo;
        working = false;
    }

    public virtual void death(){
        // Alive makes death one-shot; clearing it also stops Update calling CountDown, so no taunt
        // can start after death.
        if (Alive == true) {
            GGF.BossBattle = false;
            GGF.TotalKills++;
            if (shadow) shadow.GetComponent<Renderer>().enabled = false;
            Debug.Log("CQ death animation");
            // Stops every running behaviour, including bullet and stun coroutines, so nothing
            // fires during the death animation.
            StopAllCoroutines();

            Alive = false;
            coState = COState.IsDying;
            working = false;
        }
    }
    public virtual string isWithGirl(){
        return (sequence);
    }
    public virtual IEnumerator shake(float waittime){
        yield return new WaitForSeconds(waittime);
        GameCamera.GetComponent<shakeCam>().Shake(0.5f,0.04f);
    }
    public virtual IEnumerator ActivateHitBox(float delay){
        yield return new WaitForSeconds(delay);
        HitBoxActive = true;
    }
    public virtual IEnumerator disableGun(float delay,float waitUntil){
        // Switches the player's gun off after delay seconds and back on waitUntil seconds later;
        // if this coroutine is stopped in between, the gun stays off until IsHurt or the cutscene
        // end toggles it on.
        yield return new WaitForSeconds(delay);
        GameCamera.GetComponent<Gun>().ToggleOff();
        yield return new WaitForSeconds(waitUntil);
        GameCamera.GetComponent<Gun>().ToggleOn();
    }
    public virtual IEnumerator shootBullet(float iniDelay, float fireDelay , int numberofShots){
        Debug.Log("Commander is shooting");
        yield return new WaitForSeconds(iniDelay);
        // Each shot waits fireDelay first: with (0.1, 0.1, 3) the shots leave 0.2, 0.3 and 0.4
        // seconds after the call. It runs as its own coroutine, so firing overlaps the attack
        // animation.
        int x = 0;
        while (x < numberofShots) {
            Debug.Log("Com Bullet " + x);
            yield return new WaitForSeconds(fireDelay);
            bulletManager.GetComponent<EnemyBullets>().shoot(GunMuzzle, PlayerBox);
            muzzleFlash.GetComponent<muzzleflash>().fireOnce();
            GetComponent<AudioSource>().PlayOneShot(mgSfx);
            x++;
        }
    }

    public virtual IEnumerator isDying(){
        GetComponent<Animation>().Play("death"); //play death anim
        // The camera shake is timed 1.3 s into the death clip.
        StartCoroutine(shake(1.3f));
        yield return new WaitForSeconds(GetComponent<Animation>()["death"].length + 0f);
        coState = COState.IsDead;
        working = false;
    }

    public virtual IEnumerator isDead(){
        GGF.BossBattle = false;
        GetComponent<AudioSource>().PlayOneShot(clearSfx);
        StartCoroutine(GameCamera.GetComponent<WhiteGlow>().Fade(2, false, false));
        // A one-second pause lets the clear sound and glow start before the win scene loads;
        // working is never cleared here, so no further state runs.
        yield return new WaitForSeconds(1);
        Application.LoadLevel("Stage-08-cutscene-002"); //change level to win scene
    }
    public virtual IEnumerator shootWGirl(){
        //change sequence
        sequence = "girl";
        //play animation
        GetComponent<Animation>().Play("oc_with_girl");
        // Each stage is polled every frame until its clip stops, so the next clip starts on the
        // following frame.
        while (GetComponent<Animation>().IsPlaying("oc_with_girl")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("shooting_with_girl");
        // Shots begin 0.2 s into the firing clip and run independently of it.
        StartCoroutine(shootBullet(0.1f, 0.1f, 3));
        while (GetComponent<Animation>().IsPlaying("shooting_with_girl")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("tc_with_girl");
        while (GetComponent<Animation>().IsPlaying("tc_with_girl")) {
            yield return null;
        }
        //move to idle and restart ai loop
        coState = COState.Idle;
        // Back to Idle, which returns the boss to cover before the next attack.
        working = false;
    }
    public virtual IEnumerator shootNoGirl(){
        // Records the without-girl pose, so a hit during or after this attack plays
        // hit_without_girl.
        sequence = "nogirl";
        //play animation
        GetComponent<Animation>().Play("oc_without_girl");
        while (GetComponent<Animation>().IsPlaying("oc_without_girl")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("shooting_witho_girl");
        StartCoroutine(shootBullet(0.1f, 0.1f, 3));
        while (GetComponent<Animation>().IsPlaying("shooting_witho_girl")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("tc_without_girl");
        while (GetComponent<Animation>().IsPlaying("tc_without_girl")) {
            yield return null;
        }
        //move to idle and restart ai loop
        coState = COState.Idle;
        working = false;
    }
    public virtual IEnumerator crouchedFire(){

        // Crouched and blind attacks also count as without-girl poses for the hit animation.
        sequence = "nogirl";
        //play animation
        GetComponent<Animation>().Play("oc_crouched");
        while (GetComponent<Animation>().IsPlaying("oc_crouched")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("oc_crouched_shooting");
        // The crouched attack fires two shots instead of three.
        StartCoroutine(shootBullet(0.1f, 0.1f, 2));
        while (GetComponent<Animation>().IsPlaying("oc_crouched_shooting")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("tc_crouched");
        while (GetComponent<Animation>().IsPlaying("tc_crouched")) {
            yield return null;
        }
        //move to idle and restart ai loop
        coState = COState.Idle;
        working = false;
    }
    public virtual IEnumerator blindFire(){

        sequence = "nogirl";
        //play animation
        GetComponent<Animation>().Play("oc_crouched_blind");
        while (GetComponent<Animation>().IsPlaying("oc_crouched_blind")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("oc_shooting_blind");
        StartCoroutine(shootBullet(0.1f, 0.1f, 3));
        while (GetComponent<Animation>().IsPlaying("oc_shooting_blind")) {
            yield return null;
        }
        //play animation
        GetComponent<Animation>().Play("tc_shooting_blind");
        while (GetComponent<Animation>().IsPlaying("tc_shooting_blind")) {
            yield return null;
        }
        //move to idle and restart ai loop
        coState = COState.Idle;
        working = false;
    }
    public virtual IEnumerator fireRelic(float iniDelay){
        yield return new WaitForSeconds(iniDelay);
        Debug.Log("FIRE RELIC");
        Relic.GetComponent<Animation>().Play("idle0");
        Relic.transform.position = RelicPoint.transform.position;
        // Turns the relic back toward the camera by looking along the camera's reversed forward,
        // keeping the camera's up.
        Relic.transform.rotation = Quaternion.LookRotation(-Camera.main.transform.forward, Camera.main.transform.up);
        
        // Holds the coroutine open until the relic's clip finishes; nothing follows the wait.
        while (Relic.GetComponent<Animation>().IsPlaying("idle0")) {
            yield return null;
        }

    }
    /// <summary>
    /// Leaves sequence as the previous attack set it, so a hit after this attack uses that attack's
    /// hit clip.
    /// </summary>
    public virtual IEnumerator shootRelic(){
        // The sound plays at once and the relic appears 0.25 s later.
        GetComponent<AudioSource>().PlayOneShot(relicSfx);
        StartCoroutine(fireRelic(0.25f));

        //play animation
        GetComponent<Animation>().Play("oc_with_girl_stun");
        while (GetComponent<Animation>().IsPlaying("oc_with_girl_stun")) {

            yield return null;
        }
        GetComponent<Animation>().Play("shooting_stun");
        // The stun only disables the gun when the player is out of cover, starting 0.2 s into the
        // firing clip and lasting 1.5 s.
        if(GameCamera.GetComponent<StopAndPopCam>().inCover()==false)StartCoroutine(disableGun(0.2f,1.5f));
        StartCoroutine(shake(0.8f));
        while (GetComponent<Animation>().IsPlaying("shooting_stun")) {
            yield return null;
        }

        //play animation
        GetComponent<Animation>().Play("tc_with_girl_stun");
        while (GetComponent<Animation>().IsPlaying("tc_with_girl_stun")) {
            yield return null;
        }

        //move to idle and restart ai loop
        coState = COState.Idle;
        working = false;
    }
    public virtual IEnumerator drawG(){
		// InCover is set so the draw counts as a cover state for the taunt checks.
		InCover = true;
        yield return new WaitForSeconds(0.5f);
        GetComponent<AudioSource>().PlayOneShot(Taunt7);
		//play animation
		GetComponent<Animation>().Play("draw");
		// Two shots, at 0.3 and 0.4 s.
		StartCoroutine(shootBullet(0.2f, 0.1f, 2));
		while (GetComponent<Animation>().IsPlaying("draw")) {
			yield return null;
		}
		
		//move to idle and restart ai loop
		coState = COState.Idle;
		working = false;
	}

	public virtual IEnumerator CommanderCutscene(string AnimationName, AudioClip SoundEffect, int SubTitleSeconds)
	{
        // Does nothing unless the player is alive.
        if (GGF.PlayerAlive == true) {
            float FOV = 0;
            // The field of view is saved so the zoom below is applied from it each frame and
            // restored exactly afterwards.
            FOV = Camera.main.fieldOfView;
            //set to stop mode
            coState = COState.CutStop;
            Debug.Log("CUTSCENE PLAYING");
            Transform TempCamPosition = Dolly.transform;
            //pause/remove other camera
            GameCamera.GetComponent<CommanderElevatorAI>().Pause();
            GameCamera.GetComponent<Gun>().ToggleOff();
            GameCamera.GetComponent<StopAndPopCam>().enabled = false;
            GameCamera.GetComponent<CameraGoo>().enabled = false;
            GameCamera.GetComponent<MainMenu>().enabled = false;
            PlayerBox.GetComponent<playerHitBox>().Invincible();
            GetComponent<AudioSource>().PlayOneShot(SoundEffect);
            GameCamera.GetComponent<commandersubtitles>().JumpCut(SubTitleSeconds);
            GetComponent<Animation>().Play(AnimationName);
            // On each frame of the clip, the camera is pinned to CutDolly, aimed at CutTarget and
            // held at a view 25 degrees narrower, overriding anything else that moves the camera.
            while (GetComponent<Animation>().IsPlaying(AnimationName))
            {
                Camera.main.fieldOfView = FOV - 25;
                GameCamera.transform.position = CutDolly.transform.position;
                GameCamera.transform.LookAt(CutTarget.position);
                yield return null;
            }
            GameCamera.GetComponent<commandersubtitles>().Stop();
            Camera.main.fieldOfView = FOV;
            // Pause and Invincible are each called a second time, matching the calls made before
            // the cutscene.
            GameCamera.GetComponent<CommanderElevatorAI>().Pause();
            GameCamera.GetComponent<Gun>().ToggleOn();
            GameCamera.GetComponent<MainMenu>().enabled = true;
            //add camera back
            GameCamera.transform.position = Dolly.transform.position;
            GameCamera.transform.LookAt(transform.position);
            GameCamera.GetComponent<StopAndPopCam>().enabled = true;
            StartCoroutine(GameCamera.GetComponent<WhiteGlow>().Fade(2, false, false));
            PlayerBox.GetComponent<playerHitBox>().Invincible();
            GameCamera.GetComponent<CameraGoo>().enabled = true;
            // secs takes the elevator timer's value, so both clocks agree after the cutscene.
            secs = GameCamera.GetComponent<CommanderElevatorAI>().getTime();
            // Idle restarts the attack loop from cover.
            coState = COState.Idle;
            working = false;
        }
	}
    public virtual void CountDown() {
        // Whole seconds are counted by adding up frame times; timer is reset to 0 rather than
        // reduced by 1, so any fraction past the second is dropped.
        timer += Time.deltaTime;
        if (timer >= 1) {
            secs--;

            // Each taunt has a window of whole seconds, for example 226 to 229 for the first, and
            // plays only while the boss is in cover, not hurt and CutSceneCount matches. If a
            // window passes unused, that taunt and every later one are skipped, because the count
            // no longer advances.
            if(secs < 230 && secs > 225 && !isHurt && InCover && CutSceneCount == 1){
                // Stops the running behaviour so the cutscene takes over the boss; the cutscene
                // ends by returning to Idle.
                StopAllCoroutines();
                CutSceneCount++;
                StartCoroutine(CommanderCutscene("taunt01",Taunt1,0));
            }
            if (secs < 200 && secs > 195 && !isHurt && InCover && CutSceneCount == 2) {
                StopAllCoroutines();
                CutSceneCount++;
                StartCoroutine(CommanderCutscene("taunt02",Taunt2,10));
            }
            if (secs < 160 && secs > 155 && !isHurt && InCover && CutSceneCount == 3) {
                StopAllCoroutines();
                CutSceneCount++;
                StartCoroutine(CommanderCutscene("taunt03",Taunt3,22));
            }
            if (secs < 120 && secs > 115 && !isHurt && InCover && CutSceneCount == 4) {
                StopAllCoroutines();
                CutSceneCount++;
                StartCoroutine(CommanderCutscene("taunt04",Taunt4,35));
            }
            if (secs < 64 && secs > 60 && !isHurt && InCover && CutSceneCount == 5) {
                StopAllCoroutines();
                CutSceneCount++;
                StartCoroutine(CommanderCutscene("taunt05",Taunt5,50));
            }
            if (secs < 32 && secs > 25 && !isHurt && InCover && CutSceneCount == 6) {
                StopAllCoroutines();
                CutSceneCount++;  
                StartCoroutine(CommanderCutscene("taunt06",Taunt6,60));
            }
            timer = 0;
        }
    }
    public virtual void lookAtPlayer() {
        // Looks up the camera by tag into a local variable that hides the GameCamera field.
        GameObject GameCamera = GameObject.FindWithTag("MainCamera");
        // Builds the look direction from the camera's x and z at height 0.
        transform.rotation = Quaternion.LookRotation(new Vector3(GameCamera.transform.position.x, 0, GameCamera.transform.position.z) - transform.position);

    }

	public virtual void Update () {
        // The fight clock runs every frame while the boss is alive, whatever the working flag
        // says.
        if (Alive) CountDown();
        //switch through coCommandorStates
        if (working == false) {
            working = true;
            switch (coState) {
                case COState.Spitting:
                    StartCoroutine("Spitting");
                    break;
                case COState.ShootNoGirl:
                    StartCoroutine("shootNoGirl");
                break;
                case COState.ShootWGirl:
                    StartCoroutine("shootWGirl");
                    break;
                case COState.Draw:
                    StartCoroutine("drawG");
                    break;
                case COState.ShootRelic:
                    StartCoroutine("shootRelic");
                    break;
                case COState.BlindFire:
                    StartCoroutine("blindFire");
                    break;
                case COState.CrouchedFire:
                    StartCoroutine("crouchedFire");
                    break;
                case COState.MoveTo:
                    StartCoroutine("moveTo");
                break;
                case COState.Idle:
                    StartCoroutine("Idle");
                break;
                case COState.IsDying:
                    StartCoroutine("isDying");
                break;
                // Interrupt for hits: stopping every coroutine first ends the current attack and
                // its bullets before the reaction starts; ShotGirl below does the same.
                case COState.isHurt:
                    StopAllCoroutines();
                    StartCoroutine("IsHurt");
                    break;
                case COState.ShotGirl:
                    StopAllCoroutines();
                    StartCoroutine("girlDying");
                    break;
                case COState.girlisDead:
                    // girlIsDead is a plain method and clears working itself.
                    girlIsDead();
                    break;
                case COState.IsDead:
                    // isDead never clears working, so this case runs once.
                    StartCoroutine(isDead());
                    Debug.Log("Commander IsDead fired off");
                break;
                // Hiding and DoNothing leave working set, so Update dispatches nothing more until
                // another call clears it.
                case COState.Hiding:
                    //do nothing
                    break;
                case COState.CoolOff:
                    // CoolOff stops everything, and StopIt sends the boss straight back to Idle.
                    StopAllCoroutines();
                    StopIt();
                    break;
                case COState.CutStop:
                    // CutStop only stops coroutines and starts nothing.
                    StopAllCoroutines();
                    break;
			case COState.DoNothing:
				break;
            }//end switch
        }
	}

    public virtual void Main(){ //virtual to override
    }
}
