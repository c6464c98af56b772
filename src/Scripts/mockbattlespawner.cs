/*
 * Runs an encounter between two enemy groups once the player enters its trigger. On the first
 * entry it plays a random spawn sound, resets every CADAVERAI in DynamicEnemy and every
 * AdvancedSoldierAI in DynamicEnemy2, and starts a Countdown that repeats every second. Each tick
 * spawns waves for both groups from their remaining totals, gives ring move points to the living
 * cadavers, points a group at the player once the other group's count is zero, and tests whether
 * the encounter is won. The groups are paired by index: cadaver i targets soldier i, and soldier i
 * targets cadaver i.
 */
using UnityEngine;

public class mockbattlespawner : MonoBehaviour {
	/// <summary>
	/// Read only by getNewRing, which indexes it directly, so group must be in range.
	/// </summary>
	public Transform[] ringGroups;
	
	
	/// <summary>
	/// Set on the first Player contact. It stops the spawn sequence and InvokeRepeating from
	/// starting twice, and Update acts on the relic flag only once it is set.
	/// </summary>
	private bool triggered;
	public GameObject Dolly;
	public GameObject clearFlash;
	public AudioClip clearSfx;
	public AudioClip[] spawnSfx;


	//Dynamic
	private int inPlayD = 0;
	private bool firstSpawnD = true;
	public GameObject PlayerStopScript;
	public int DynamicSeconds = 2;
	/// <summary>
	/// checkToMove clears it when the encounter is won, and Countdown then cancels its repeat.
	/// checkSpawner sets it back once every enemy is dead.
	/// </summary>
	public bool isActive = true;
	/// <summary>
	/// Cadavers still to spawn. Each spawn takes one, and spawning stops at zero.
	/// </summary>
	public int totalDynamic = 4;
	public Transform DynamicSpawns;
	public GameObject[] dynamicSpawnPoints;
	public GameObject[] dynamicMovePoints;
	public GameObject[] DynamicPoints;
	public GameObject[] DynamicEnemy;
	public GameObject[] AlternativeTargets;
	public bool UseAltertiveTargets;
	/// <summary>
	/// Round-robin index into dynamicSpawnPoints. It wraps to 0 before use when it reaches the
	/// array length.
	/// </summary>
	private int CurrentDynamicSpawn;
	/// <summary>
	/// Cadavers not yet accounted for. It starts at totalDynamic and drops by a whole wave when
	/// that wave closes, and zero means the cadaver side is finished.
	/// </summary>
	public int alivedynamic;
	public int NextCheckPoint;
	
	
	
	/// <summary>
	/// Ticks between spawn passes. Countdown resets it to 1, so with the one-second repeat a pass
	/// runs on every tick.
	/// </summary>
	public int seconds = 1;
	
	private int inPlayD2 = 0;
	private bool firstSpawnD2 = true;
	public int DynamicSeconds2 = 2;
	public int totalDynamic2;
	private Transform DynamicSpawns2;
	public GameObject[] dynamicSpawnPoints2;
	public GameObject[] dynamicCoverPoints2;
	public GameObject[] DynamicPoints2;
	public GameObject[] DynamicEnemy2;
	
	private int CurrentDynamicSpawn2;
	public GameObject playerBox;
	
	public int alivedynamic2;	//AI SOLDIERS
	
	
	
	/// <summary>
	/// Rebuilt by switchRings on each pass: the DynamicEnemy indices of the cadavers alive at that
	/// moment, in array order.
	/// </summary>
	public int[] aliveCadavers;
	public int ac;
	public int a;
	/// <summary>
	/// Returned as is by ringStats, and nothing in this class writes it.
	/// </summary>
	public int stat;
	
	/// <summary>
	/// Runs the clear step only when both alive counters are zero, the player is alive, the dolly's
	/// StopAndPopPath reports a point length of 4, and isActive is still set. Clearing isActive
	/// stops it from firing again on later ticks.
	/// </summary>
	public virtual void checkToMove() {
		if (alivedynamic == 0 && alivedynamic2 == 0 && GGF.PlayerAlive && ((StopAndPopPath)Dolly.GetComponent(typeof(StopAndPopPath))).GetPointLength() == 4 && isActive) {
			((AudioSource) GetComponent(typeof(AudioSource))).PlayOneShot(clearSfx);
			((StopAndPopPath)PlayerStopScript.GetComponent(typeof(StopAndPopPath))).triggerNext();
			GGF.CheckPoint = NextCheckPoint;
			isActive = false;
		}
	}
	
	/// <summary>
	/// When one side's counter is zero, every member of the other side is pointed at playerBox.
	/// This runs after the spawn passes, so it overrides the pairing those passes set.
	/// </summary>
	public virtual void reTargetToPlayer() {
		if (alivedynamic == 0) {
			for (int i=0; i<DynamicEnemy2.Length; i++)
				((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).SetTarget(playerBox);
		}
		if (alivedynamic2 == 0) {
			for (int i=0; i<DynamicEnemy.Length; i++)
				((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).SetTarget(playerBox);
		}
	}
	
	/// <summary>
	/// With no wave in play, it respawns every soldier that is dead and can spawn, at its own cover
	/// point and the next spawn point, until totalDynamic2 runs out. With a wave in play, it
	/// decides whether that wave has closed.
	/// </summary>
	public virtual void SpawnDynamic2() {
		if (inPlayD2 == 0) {
			for (int i=0; i<DynamicEnemy2.Length; i++) {
				if (!((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).isAlive() && ((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).canISpawn() && totalDynamic2 !=0) {
					if (CurrentDynamicSpawn2 == dynamicSpawnPoints2.Length) CurrentDynamicSpawn2 = 0;
					((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).reSpawn(dynamicCoverPoints2[i],dynamicSpawnPoints2[CurrentDynamicSpawn2].transform, 1, 1);
					((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).SetTarget(DynamicEnemy[i]);
					CurrentDynamicSpawn2 +=1;
					inPlayD2 +=1;
					totalDynamic2 -=1;
				}
			}
		}
		else {
			// z counts the soldiers that are dead and ready to respawn.
			int z = 0;
			for (int i=0; i<DynamicEnemy2.Length; i++) {
				if (!((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).isAlive() && ((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).canISpawn()) {
					z +=1;
				}
			}
			// Example: with three soldiers and totalDynamic2 = 5, the first pass spawns three and
			// leaves 2. Once all three are dead and respawnable, z = 3 = inPlayD2, so
			// alivedynamic2 drops from 5 to 2 and the next pass spawns two more.
			if (z == inPlayD2 && totalDynamic2 != 0) {
				alivedynamic2 = alivedynamic2 - inPlayD2;
				inPlayD2 = 0;
			}
			else if (z == DynamicEnemy2.Length) {
				alivedynamic2 = alivedynamic2 - inPlayD2;
				inPlayD2 = 0;
			}
		}
	}

	public virtual void checkSpawner() {
		int deadCadavers = 0;
		int deadSoldiers = 0;
		for (int i=0; i<DynamicEnemy.Length; i++) {
			if (!((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).isAlive()) deadCadavers +=1;
		}
		for (int i=0; i<DynamicEnemy2.Length; i++) {
			if (!((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).isAlive()) deadSoldiers +=1;
		}
		// Resets only when every enemy in both arrays is dead.
		if (deadCadavers == DynamicEnemy.Length && deadSoldiers == DynamicEnemy2.Length) {
			ActiveEnemies.count = 0;
			isActive = true;
		}
	}
	
	/// <summary>
	/// Called by InvokeRepeating. When isActive is false the repeat is cancelled, but this call
	/// still runs its pass. The spawn passes update the counters that checkToMove then tests.
	/// </summary>
	public virtual void Countdown () {
		if (!isActive) CancelInvoke("Countdown");
		if ((seconds -= 1) <= 0) {
			SpawnDynamic();
			SpawnDynamic2();
			checkToMove();
			switchRings();
			reTargetToPlayer();
			seconds = 1;
		}
	}

	
	/// <summary>
	/// Packs the living cadavers into consecutive ring slots. Example: with cadavers 0 and 2 alive,
	/// aliveCadavers is {0, 2}, so cadaver 0 gets move point 0 and cadaver 2 gets move point 1.
	/// </summary>
	public virtual void switchRings () {
		
		ac = 0;
		a = 0;
		
		for (int i=0; i<DynamicEnemy.Length; i++) {
			if (((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).isAlive()) ac +=1;
		}
		
		aliveCadavers = null;
		aliveCadavers = new int[ac];
				
		for (int i=0; i<DynamicEnemy.Length; i++) {
			if (((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).isAlive()) {
				aliveCadavers[a] = i;
				a +=1;
			}
		}
		
		for (int i=0; i<aliveCadavers.Length; i++) {
			((CADAVERAI)DynamicEnemy[aliveCadavers[i]].GetComponent(typeof(CADAVERAI))).SetRingPoint(dynamicMovePoints[i],i);
		}
	}
	
	public virtual void OnTriggerEnter(Collider theCollision) {
		if(theCollision.gameObject.tag == "Player") {
			if (!triggered) {
				// The integer Random.Range excludes its upper bound, so rs indexes spawnSfx.
				int rs = Random.Range(0, spawnSfx.Length);
				((AudioSource) GetComponent(typeof(AudioSource))).PlayOneShot(spawnSfx[rs]);
				reStartEnemies();
				// The first tick comes after 0.1 s, then one every second.
				InvokeRepeating("Countdown", .1f, 1);
			}
			triggered = true;
		}
	}

	/// <summary>
	/// Seeds the alive counters from the remaining totals before the first spawn passes, because
	/// those passes decrement the totals.
	/// </summary>
	public virtual void reStartEnemies() { 
	
		for (int i=0; i<DynamicEnemy.Length; i++) {
			((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).reStart();
		}
		for (int i=0; i<DynamicEnemy2.Length; i++) {
			((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).reStart();
		}
		alivedynamic = totalDynamic;
		alivedynamic2 = totalDynamic2;
		SpawnDynamic();
		SpawnDynamic2();
	}
		
	/// <summary>
	/// Cadaver version of SpawnDynamic2. Each spawned cadaver gets the move point at its index, the
	/// next spawn point, its index and this spawner, and is targeted at the soldier with the same
	/// index.
	/// </summary>
	public virtual void SpawnDynamic() {
		if (inPlayD == 0) {
			for (int i=0; i<DynamicEnemy.Length; i++) {
				if (!((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).isAlive() && ((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).canISpawn() && totalDynamic !=0) {
					if (CurrentDynamicSpawn == dynamicSpawnPoints.Length) CurrentDynamicSpawn = 0;
					((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).reSpawn(dynamicMovePoints[i],dynamicSpawnPoints[CurrentDynamicSpawn].transform, i, gameObject);
					((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).SetTarget(DynamicEnemy2[i]);
					CurrentDynamicSpawn +=1;
					inPlayD +=1;
					totalDynamic -=1;
				}
			}
		}
		else {
			int z = 0;
			for (int i=0; i<DynamicEnemy.Length; i++) {
				if (!((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).isAlive() && ((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).canISpawn()) {
					z +=1;
				}
			}
			if (z == inPlayD && totalDynamic != 0) {
				alivedynamic = alivedynamic - inPlayD;
				inPlayD = 0;
			}
			else if (z == DynamicEnemy.Length) {
				alivedynamic = alivedynamic - inPlayD;
				inPlayD = 0;
			}
		}
	}
	
	/// <summary>
	/// Removes every living enemy at once: cadavers through death(1) and soldiers through
	/// explode().
	/// </summary>
	public virtual void Kill() {
        int i;
		for (i=0; i<DynamicEnemy.Length; i++) {
			if (((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).isAlive())
				((CADAVERAI)DynamicEnemy[i].GetComponent(typeof(CADAVERAI))).death(1);
		}
		for (i=0; i<DynamicEnemy2.Length; i++) {
			if (((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).isAlive())
				((AdvancedSoldierAI)DynamicEnemy2[i].GetComponent(typeof(AdvancedSoldierAI))).explode();
		}
	}
	
	public virtual void Start() {
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
		// Both fields are looked up with the Dolly tag, so checkToMove reads the path length from
		// the same tagged object it advances.
		PlayerStopScript = GameObject.FindGameObjectWithTag("Dolly");		
		this.isActive = true;
		playerBox = GameObject.FindGameObjectWithTag("Player");
		this.CurrentDynamicSpawn = 0;
		this.CurrentDynamicSpawn2 = 0;
    }
	
	public virtual int ringStats() {
		return stat;
	}
	
	public virtual Transform getNewRing(int group) {
		return ringGroups[group];
	}
	
	public virtual void Update() {
		// Clearing the flag before Kill means one firing kills once, and scripts that poll it
		// later may not see it.
		if (triggered  && GGF.RELICFIRING){
			GGF.RELICFIRING = false;
			Kill();
		}
	}
}
