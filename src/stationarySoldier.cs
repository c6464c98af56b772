/*
 * Drives a fixed enemy that, while Alive and within viewDistance of PlayerObject, turns toward the
 * camera-tagged object and runs a crouch, pop up, fire, take cover cycle. Update starts stopAndPop
 * only while shooting is false, and stopAndPop keeps shooting true for its whole run. stopAndPop
 * starts shootBullet for the volley alongside the firing clip. death stops every coroutine, plays
 * a random death clip and lets isDying count the kill once that clip has played. resetEnemy puts
 * the soldier back, alive, at a given point.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class stationarySoldier : MonoBehaviour {


public float viewDistance = 100.0f;
public Transform PlayerObject;
public GameObject muzzleFlash;
public bool cover = true;
public bool canSpawn = true;
private bool shooting = false;
public string myPosition = "stand";
public AudioClip hitSfx;
public bool Alive=true;
public float deathOffset;
public AudioClip mgSfx;
public GameObject bulletManager;
public Transform gunMuzzle;
public float shootDelay=0.1f;
public float shotSpacing=0.2f;
public int numberOfShots=2;

private float vdistance;
public GameObject playerBox;


    void Start()
    {
    // playerBox is overwritten here by the camera lookup, so any Inspector value is replaced;
    // shots and facing aim at the camera object.
    playerBox = GameObject.FindWithTag("MainCamera");
    Alive = true;
    canSpawn = true;
    shooting= false;
    }

/// <summary>
/// Waits iniDelay, then fires numberofShots rounds, each after a further fireDelay; the defaults
/// 0.1, 0.2 and 2 give shots at 0.3 s and 0.5 s. Alive is read only once, before the first wait.
/// </summary>
public IEnumerator shootBullet(float iniDelay, float fireDelay, int numberofShots) {


if (Alive)
{
    yield return new WaitForSeconds(iniDelay);



for (int i = 0; i < numberofShots; i++)
{

     yield return new WaitForSeconds(fireDelay);
    (bulletManager.GetComponent("EnemyBullets") as EnemyBullets).shoot(gunMuzzle,playerBox);
    (muzzleFlash.GetComponent("muzzleflash") as muzzleflash).fireOnce(); 
         GetComponent<AudioSource>().PlayOneShot(mgSfx);

}

}      
}   

/// <summary>
/// Alive and canSpawn stay false for hold seconds, the length of the death clip, and then isDead
/// reopens spawning.
/// </summary>
public IEnumerator isDying(float hold)
{
    Alive = false;
    canSpawn = false;
    yield return new WaitForSeconds(hold);
    isDead();

}


public void isDead()
{
    GGF.TotalKills++;
    Alive=false;
    canSpawn=true;

}

public void lookAtPlayer() {
    // The target's height is replaced by the soldier's own, so it turns only about the vertical
    // axis and never tilts.
    transform.rotation = Quaternion.LookRotation(new Vector3(playerBox.transform.position.x, transform.position.y, playerBox.transform.position.z) - transform.position);
}

public void death(int type) {
    // block all coroutines
    StopAllCoroutines();
    // The Alive check keeps repeated hits from replaying the death sound and clip.
    if (Alive)
    {
        Alive=false;
        GetComponent<AudioSource>().PlayOneShot(hitSfx);
        // The integer Range excludes its upper bound, so this picks 1, 2 or 3, naming
        // stand_cnt_death_01 to _03; the clip's length is read to time isDying.
        int randomAnimation = Random.Range(1,4);
        StartCoroutine(isDying(GetComponent<Animation>()["stand_cnt_death_0"+  randomAnimation].length));
        GetComponent<Animation>().Play("stand_cnt_death_0" +  randomAnimation);
        
    }





}


public IEnumerator stopAndPop() {

     if (Alive) {
        shooting = true;

        // The integer Range gives 1 or 2 seconds of waiting before popping up.
        int waitforit = Random.Range(1, 3);
        yield return new WaitForSeconds(waitforit);
        myPosition = "crouch";
        deathOffset = 0;

    }

    // Each stage checks Alive again; a soldier that is no longer alive skips the rest but still
    // reaches the end, which restores myPosition and clears shooting.
    if (Alive) {


        GetComponent<Animation>().Play("crouch_cnt_oc");
        while (GetComponent<Animation>().IsPlaying("crouch_cnt_oc")) yield return null;
    }

     if (Alive) {
        myPosition = "stand";
       
        GetComponent<Animation>().Play("crouch_cnt_shooting");
        // The volley runs as its own coroutine, in parallel with the firing clip below.
        StartCoroutine(shootBullet(shootDelay, shotSpacing, numberOfShots));


        

        while (GetComponent<Animation>().IsPlaying("crouch_cnt_shooting")) yield return null;
    }

    
    if (Alive) {
        GetComponent<Animation>().Play("crouch_cnt_tc");
        while (GetComponent<Animation>().IsPlaying("crouch_cnt_tc")) yield return null;
    }

     myPosition = "crouch";

     shooting = false;
}

/// <summary>
/// No coroutine is started here; Update begins a new cycle on the next frame once shooting is false
/// and PlayerObject is in range.
/// </summary>
public void resetEnemy(Transform setPoint) {
    this.GetComponent<Animation>().Play("idle");
    
    Alive=true;
    canSpawn=true;
    shooting = false;
    transform.position = setPoint.transform.position;


}


    void Update()
    
    {

    if (Alive)
    {

    vdistance= Vector3.Distance (transform.position, PlayerObject.position);
    if (vdistance < viewDistance)
        {
        lookAtPlayer ();
            if (!shooting)
            StartCoroutine(stopAndPop());
            
            

        }
    }
    }
}
