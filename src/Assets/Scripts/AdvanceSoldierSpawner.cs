/*
 * Runs a triggered enemy encounter in which five pools of pre-placed soldiers are revived and then
 * respawned in waves at child transforms of assigned spawn parents until each pool's spawn budget
 * is spent. When the player enters this object's trigger, OnTriggerEnter calls reStartEnemies,
 * which revives every soldier, copies each budget into its alive counter and launches first waves,
 * then starts a repeating Countdown. Once the initial delay has run out, each Countdown tick calls
 * the five Spawn methods. Each method either starts a new wave or, when its current wave is dead,
 * subtracts that wave from the pool's alive counter. checkToMove then advances the player's path
 * once all alive counters reach zero. Start must run first, because it builds the sorted spawn
 * point arrays and the cursors the Spawn methods index.
 */
using UnityEngine;

[System.Serializable] public class AdvanceSoldierSpawner : MonoBehaviour {
	
		public bool spawnactive = true;
		/// <summary>
		/// Ticks of Countdown before the first spawn pass. With the default 3 and ticks at 0.2, 1.2
		/// and 2.2 seconds after the trigger, the first pass runs on the third tick. Afterwards the
		/// value is reset to 1, so every later tick spawns.
		/// </summary>
		public int seconds = 3;
		/// <summary>
		/// Set on the first player contact. It keeps the encounter from restarting on later
		/// contacts and keeps Update clearing GGF.RELICFIRING.
		/// </summary>
		private bool triggered;
		public GameObject clearFlash;
		public AudioClip clearSfx;
		public AudioClip[] spawnSfx;
		
		/// <summary>
		/// Size of the wave currently in play for each pool; zero means the pool may start a new
		/// wave on its next Spawn call.
		/// </summary>
		private int inPlayS = new int();
		private int inPlayS2 = new int();
		private int inPlayS3 = new int();
		private int inPlayD = new int();
		private int inPlayD2 = new int();
		
		private bool firstSpawnD = true;
		private bool firstSpawnS = true; 
		
		public GameObject PlayerStopScript;
		
		public int StaticSeconds = 3;
		public int StaticSeconds2 = 3;
		public int StaticSeconds3 = 3;
		
		public int DynamicSeconds = 2;
		public int DynamicSeconds2 = 2;
		
		public bool isActive = true;
		
		/// <summary>
		/// Spawn budgets: how many soldiers each pool may still spawn. The Spawn methods count them
		/// down, and reStartEnemies copies them into the alive counters first.
		/// </summary>
		public int totalStatic = 4;
		public int totalStatic2;
		public int totalStatic3;
		
		public int totalDynamic = 4;
		public int totalDynamic2;
		
		public Transform DynamicSpawns;
		public Transform DynamicSpawns2;
		public Transform DynamicSpawns3;
		public GameObject[] dynamicSpawnPoints;
		public GameObject[] dynamicCoverPoints;
		
		public GameObject[] dynamicSpawnPoints2;
		public GameObject[] dynamicCoverPoints2;
		
		public Transform StaticSpawns;
		public GameObject[] StaticPoints;
		
		public Transform StaticSpawns2;
		public GameObject[] StaticPoints2;
		
		public Transform StaticSpawns3;
		public GameObject[] StaticPoints3;
		
		/// <summary>
		/// Filled in Start from the children of StaticSpawns, StaticSpawns2 and StaticSpawns3,
		/// sorted by name.
		/// </summary>
		private GameObject[] staticSpawnPoints;
		private GameObject[] staticSpawnPoints2;
		private GameObject[] staticSpawnPoints3;
		
		public GameObject[] DynamicPoints;
		public GameObject[] DynamicEnemy;
		
		public GameObject[] DynamicPoints2;
		public GameObject[] DynamicEnemy2;
		
		public GameObject[] StaticEnemy;
		public bool StaticSpawnActive = true;
		
		public GameObject[] StaticEnemy2;
		public bool StaticSpawnActive2 = true;
		
		public GameObject[] StaticEnemy3;
		public bool StaticSpawnActive3 = true;
		
		/// <summary>
		/// Cursors into the spawn point arrays. Start sets each to its array's length, so the
		/// static pools and SpawnDynamic2 use the last point first and walk down, while
		/// SpawnDynamic wraps to 0 and walks up.
		/// </summary>
		private int CurrentDynamicSpawn;
		private int CurrentDynamicSpawn2;
		private int CurrentStaticSpawn;
		private int CurrentStaticSpawn2;
		private int CurrentStaticSpawn3;
		public int NextCheckPoint;
		/// <summary>
		/// Soldiers of each pool not yet cleared in this encounter. Each is lowered by a whole wave
		/// when that wave is cleared, and checkToMove needs all five to be zero.
		/// </summary>
		public int alivestatic;
		public int alivestatic2;
		public int alivestatic3;
		public int alivedynamic;
		public int alivedynamic2;
		/// <summary>
		/// Replaced in Start by the object tagged Dolly; checkToMove reads its StopAndPopPath.
		/// </summary>
		public GameObject Dolly;
	
	public virtual void SpawnStatic (){
		
		Debug.Log("Checking To See if Need to Spawn New Static Enemy...");
		
		// No wave in play: revive every dead soldier that canISpawn allows, one per slot, until
		// the budget runs out, so a wave can be as large as the whole pool.
		if( inPlayS == 0){
			
		for(int count=0; count < StaticEnemy.Length; count++){								// Cycle through the list of static enemies
			if(StaticEnemy[count].GetComponent<RocketSoldier>().isAlive() == false && StaticEnemy[count].GetComponent<RocketSoldier>().canISpawn() ==true && totalStatic != 0){
				
				// Cursor wraps before the decrement: with 3 points and the cursor at 0, it becomes
				// 3 and then 2, so points are used 2, 1, 0, 2 and so on. Each pool with a nonzero
				// budget needs at least one spawn point, or the index becomes -1.
				if(CurrentStaticSpawn == 0){
					CurrentStaticSpawn = staticSpawnPoints.Length;
				}
				
				CurrentStaticSpawn--;
				totalStatic--;
				inPlayS++;
				StaticEnemy[count].GetComponent<RocketSoldier>().reSpawn(staticSpawnPoints[CurrentStaticSpawn].transform);
				Debug.Log("Stationary Enemy Spawned");
				Debug.Log("Sationary Enemies Left to Spawn " + totalStatic);
			}
		}
		} else {
			// A wave is in play: count soldiers that are both dead and allowed to spawn again.
			int countDead = 0;
			for(int count=0; count < StaticEnemy.Length; count++){		
				if(StaticEnemy[count].GetComponent<RocketSoldier>().isAlive() == false && StaticEnemy[count].GetComponent<RocketSoldier>().canISpawn() ==true){
					countDead++;
				}
			}
			
			// The wave counts as cleared when that count equals the wave size while budget
			// remains, or when every soldier in the pool is dead, which covers the last wave after
			// the budget reaches zero. Example: with a wave of 3 and alivestatic at 8, clearing
			// leaves 5 and resets inPlayS, so the next call spawns again.
			if(countDead == inPlayS && totalStatic != 0){
				alivestatic = alivestatic - inPlayS;
				Debug.Log("Total Static Alive = " + alivestatic);
				inPlayS = 0;
			} else  if(countDead == StaticEnemy.Length) {
			alivestatic = alivestatic - inPlayS;
			
			Debug.Log("Total Static Alive = " + alivestatic);
			inPlayS = 0;
			}
		}
	}
	
	/// <summary>
	/// Same wave logic as SpawnStatic, for the EliteSoldierAI pool and the StaticSpawns2 points.
	/// </summary>
	public virtual void SpawnStatic2 (){
		
		Debug.Log("Checking To See if Need to Spawn New Elite Static Enemy...");
		
		if( inPlayS2 == 0){
			
		for(int count=0; count < StaticEnemy2.Length; count++){								// Cycle through the list of static enemies
			if(StaticEnemy2[count].GetComponent<EliteSoldierAI>().isAlive() == false && StaticEnemy2[count].GetComponent<EliteSoldierAI>().canISpawn() ==true && totalStatic2 != 0){
				
				if(CurrentStaticSpawn2 == 0){
					CurrentStaticSpawn2 = staticSpawnPoints2.Length;
				}
				
				CurrentStaticSpawn2--;
				totalStatic2--;
				inPlayS2++;
				StaticEnemy2[count].GetComponent<EliteSoldierAI>().reSpawn(staticSpawnPoints2[CurrentStaticSpawn2].transform);
				Debug.Log("Stationary Elite Enemy Spawned");
				Debug.Log("Sationary Elite Enemies Left to Spawn " + totalStatic2);
			}
		}
		} else {
			int countDead = 0;
			for(int count=0; count < StaticEnemy2.Length; count++){		
				if(StaticEnemy2[count].GetComponent<EliteSoldierAI>().isAlive() == false && StaticEnemy2[count].GetComponent<EliteSoldierAI>().canISpawn() ==true){
					countDead++;
				}
			}
			
			if(countDead == inPlayS2 && totalStatic2 != 0){
				alivestatic2 = alivestatic2 - inPlayS2;
				Debug.Log("Total Elite Static Alive = " + alivestatic2);
				inPlayS2 = 0;
			} else if(countDead == StaticEnemy2.Length) {
			alivestatic2 = alivestatic2 - inPlayS2;
			
			Debug.Log("Total Elite Static Alive = " + alivestatic2);
			inPlayS2 = 0;
			}
		}
	}
	
	/// <summary>
	/// Same wave logic as SpawnStatic, for the StaticSoldier pool and the StaticSpawns3 points.
	/// </summary>
	public virtual void SpawnStatic3 (){
		
		Debug.Log("Checking To See if Need to Spawn New Elite Static Enemy...");
		
		if( inPlayS3 == 0){
			
		for(int count=0; count < StaticEnemy3.Length; count++){								// Cycle through the list of static enemies
			if(StaticEnemy3[count].GetComponent<StaticSoldier>().isAlive() == false && StaticEnemy3[count].GetComponent<StaticSoldier>().canISpawn() ==true && totalStatic3 != 0){
				
				if(CurrentStaticSpawn3 == 0){
					CurrentStaticSpawn3 = staticSpawnPoints3.Length;
				}
				
				CurrentStaticSpawn3--;
				totalStatic3--;
				inPlayS3++;
				StaticEnemy3[count].GetComponent<StaticSoldier>().reSpawn(staticSpawnPoints3[CurrentStaticSpawn3].transform);
				Debug.Log("Stationary Elite Enemy Spawned");
				Debug.Log("Sationary Elite Enemies Left to Spawn " + totalStatic3);
			}
		}
		} else {
			int countDead = 0;
			for(int count=0; count < StaticEnemy3.Length; count++){		
				if(StaticEnemy3[count].GetComponent<StaticSoldier>().isAlive() == false && StaticEnemy3[count].GetComponent<StaticSoldier>().canISpawn() ==true){
					countDead++;
				}
			}
			
			if(countDead == inPlayS3 && totalStatic3 != 0){
				alivestatic3 = alivestatic3 - inPlayS3;
				
				Debug.Log("Total Elite Static Alive = " + alivestatic3);
				inPlayS3 = 0;
			} else if(countDead == StaticEnemy3.Length) {
			alivestatic3 = alivestatic3 - inPlayS3;
			Debug.Log("Total Elite Static Alive = " + alivestatic3);
			
			inPlayS3 = 0;
			}
		}
	}
	
	/// <summary>
	/// Wave logic matches SpawnStatic, but the cursor counts up and each soldier is also given a
	/// cover point.
	/// </summary>
	public virtual void SpawnDynamic (){
		
		if( inPlayD == 0){
			
		for(int count=0; count < DynamicEnemy.Length; count++){										// Cycle through the remaining list of dynamic enemies
			if(DynamicEnemy[count].GetComponent<AdvancedSoldierAI>().isAlive() == false && DynamicEnemy[count].GetComponent<AdvancedSoldierAI>().canISpawn() ==true && totalDynamic != 0){
				
				// Wrap before use: the cursor starts at the array length, so the first spawn
				// resets it to 0. With 3 points the order is 0, 1, 2, 0 and so on.
				if(CurrentDynamicSpawn == dynamicSpawnPoints.Length){
					CurrentDynamicSpawn = 0;
				}
				
				// The cover point is chosen by the soldier's slot, not by the cursor, so
				// dynamicCoverPoints needs at least as many entries as DynamicEnemy.
				DynamicEnemy[count].GetComponent<AdvancedSoldierAI>().reSpawn(dynamicCoverPoints[count], dynamicSpawnPoints[CurrentDynamicSpawn].transform, 1, 1);
				
				CurrentDynamicSpawn++;
				
				inPlayD++;
				
				totalDynamic--;
				Debug.Log("Advanced Soldier Spawned");
				Debug.Log("Advanced Soldier Left to Spawn " + totalDynamic);
				
			}
		}
		} else {
			int countDead = 0;
			for(int count=0; count < DynamicEnemy.Length; count++){		
				if(DynamicEnemy[count].GetComponent<AdvancedSoldierAI>().isAlive() == false && DynamicEnemy[count].GetComponent<AdvancedSoldierAI>().canISpawn() ==true){
					countDead++;
				}
			}
			
			if(countDead == inPlayD && totalDynamic != 0){
				alivedynamic = alivedynamic - inPlayD;
				
				Debug.Log("Total Dynamic Alive = " + alivedynamic);
				inPlayD = 0;
			} else if(countDead == DynamicEnemy.Length) {
			alivedynamic = alivedynamic - inPlayD;
			
			Debug.Log("Total Dynamic Alive = " + alivedynamic);
			
			inPlayD = 0;
			}
		}
	}
	
	/// <summary>
	/// Same as SpawnDynamic for the AdvancedSoldierBGAI pool, except that the cursor walks down
	/// like the static pools and cover points come from DynamicPoints2 by slot.
	/// </summary>
	public virtual void SpawnDynamic2 (){							
		if( inPlayD2 == 0){
			
		for(int count=0; count < DynamicEnemy2.Length; count++){										// Cycle through the remaining list of dynamic enemies
			if(DynamicEnemy2[count].GetComponent<AdvancedSoldierBGAI>().isAlive() == false && DynamicEnemy2[count].GetComponent<AdvancedSoldierBGAI>().canISpawn() ==true && totalDynamic2 != 0){
				
				if(CurrentDynamicSpawn2 == 0){
					CurrentDynamicSpawn2 = dynamicSpawnPoints2.Length;
				}
				
				CurrentDynamicSpawn2--;
								
				DynamicEnemy2[count].GetComponent<AdvancedSoldierBGAI>().reSpawn(DynamicPoints2[count], dynamicSpawnPoints2[CurrentDynamicSpawn2].transform, 1, 1);
				
				inPlayD2++;
				
				totalDynamic2--;
				Debug.Log("Advanced Soldier 2 Spawned");
				Debug.Log("Advanced Soldier 2 Left to Spawn " + totalDynamic2);
				
			}
		}
		} else {
			int countDead = 0;
			for(int count=0; count < DynamicEnemy2.Length; count++){		
				if(DynamicEnemy2[count].GetComponent<AdvancedSoldierBGAI>().isAlive() == false && DynamicEnemy2[count].GetComponent<AdvancedSoldierBGAI>().canISpawn() ==true){
					countDead++;
				}
			}
			
			if(countDead == inPlayD2 && totalDynamic2 != 0){
				alivedynamic2 = alivedynamic2 - inPlayD2;
			
					Debug.Log("Total Dynamic 2 Alive = " + alivedynamic2);
					inPlayD2 = 0;
			} else if(countDead == DynamicEnemy2.Length)  {
			alivedynamic2 = alivedynamic2 - inPlayD2;
			
			Debug.Log("Total Dynamic 2 Alive = " + alivedynamic2);
			
			inPlayD2 = 0;
			}
		}
	}
	
	
	public virtual void  checkToMove (){
	
			// Advances only when every alive counter is zero, the player is alive, the Dolly path
			// reports a point length of 4 and this spawner is still active. Clearing isActive
			// makes this fire once and makes the next Countdown tick cancel the repeat.
			if((alivestatic+alivestatic2 + alivedynamic + alivedynamic2 +alivestatic3) == 0  && GGF.PlayerAlive == true  && Dolly.GetComponent<StopAndPopPath>().GetPointLength() == 4 && isActive == true){
				clearFlash.GetComponent<muzzleflash>().fireOnce();
				GetComponent<AudioSource>().PlayOneShot(clearSfx);
				PlayerStopScript.GetComponent<StopAndPopPath>().triggerNext();
				// Records NextCheckPoint as the global checkpoint.
				GGF.CheckPoint = NextCheckPoint;
				
				
				isActive = false;
			}
	}
	
	/// <summary>
	/// Called once per second by the InvokeRepeating started in OnTriggerEnter.
	/// </summary>
	public virtual void  Countdown (){
	
		// CancelInvoke stops only future ticks; the rest of this call still runs.
		if (isActive == false){
			CancelInvoke("Countdown");
		}
		
		// Decrement then test: once seconds is back at 1 after the first pass, every later tick
		// spawns and checks.
		if ((seconds -= 1) <= 0)
		{
			// The Spawn methods run before checkToMove, so a wave cleared on this tick lowers the
			// alive counters before they are checked.
			SpawnStatic();
			SpawnStatic2();
			SpawnStatic3();
			SpawnDynamic();
			SpawnDynamic2();
			checkToMove();
			
			Debug.Log("Total Elite Alive = " + alivestatic2 + "Total Static Soldier = " + alivestatic3 + "Total Rocket Alive = " + alivestatic + " Total Dynamic Alive = " + alivedynamic + " Total Dynamic 2 Alive = " + alivedynamic2);
			
			seconds = 1;
		}
		
	}
	
	/// <summary>
	/// Builds the spawn point arrays that the Spawn methods index, so every spawn parent field it
	/// reads must be assigned.
	/// </summary>
	public virtual void Start (){
		
		Dolly = GameObject.FindGameObjectWithTag("Dolly");
		
		isActive = true;
		
		staticSpawnPoints = new GameObject[StaticSpawns.GetChildCount()];
		int count = 0;
		
		// The count guard keeps writes within the array sized from the child count.
		foreach(Transform spawn in StaticSpawns){	//Stores all the children's information so we can access them later
			if(count < StaticSpawns.GetChildCount()){
			staticSpawnPoints[count] = spawn.gameObject;
				count++;
			}
		}
		// Sorting makes spawn order follow point names rather than hierarchy order. string.Compare
		// puts Spawn10 before Spawn2, so names need equal-width numbers to keep numeric order.
		System.Array.Sort(staticSpawnPoints, delegate( GameObject g1, GameObject g2 ) { 
     return string.Compare( g1.name, g2.name );
 });
		
		staticSpawnPoints2 = new GameObject[StaticSpawns2.GetChildCount()];
		count = 0;
		
		foreach(Transform spawn2 in StaticSpawns2){	//Stores all the children's information so we can access them later
			if(count < StaticSpawns2.GetChildCount()){
			staticSpawnPoints2[count] = spawn2.gameObject;
				count++;
			}
		}
		System.Array.Sort(staticSpawnPoints2, delegate( GameObject g1, GameObject g2 ) { 
     return string.Compare( g1.name, g2.name );
 });
		
		staticSpawnPoints3 = new GameObject[StaticSpawns3.GetChildCount()];
		count = 0;
		
		foreach(Transform spawn3 in StaticSpawns3){	//Stores all the children's information so we can access them later
			if(count < StaticSpawns3.GetChildCount()){
			staticSpawnPoints3[count] = spawn3.gameObject;
				count++;
			}
		}
		System.Array.Sort(staticSpawnPoints3, delegate( GameObject g1, GameObject g2 ) { 
     return string.Compare( g1.name, g2.name );
 });
		
		dynamicSpawnPoints = new GameObject[DynamicSpawns.GetChildCount()];
		count = 0;
		
		 foreach(Transform spawn in DynamicSpawns){	//Stores all the children's information so we can access them later
			if(count < DynamicSpawns.GetChildCount()){
			dynamicSpawnPoints[count] = spawn.gameObject;
				count++;
			}
		}
		System.Array.Sort(dynamicSpawnPoints, delegate( GameObject g1, GameObject g2 ) { 
     return string.Compare( g1.name, g2.name );
 });
		
		dynamicSpawnPoints2 = new GameObject[DynamicSpawns2.GetChildCount()];
		count = 0;
		
		 foreach(Transform spawn in DynamicSpawns2){	//Stores all the children's information so we can access them later
			if(count < DynamicSpawns2.GetChildCount()){
			dynamicSpawnPoints2[count] = spawn.gameObject;
				count++;
			}
		}
		System.Array.Sort(dynamicSpawnPoints2, delegate( GameObject g1, GameObject g2 ) { 
     return string.Compare( g1.name, g2.name );
 });
		 
		// Cursors start at each array length; the wrap steps in the Spawn methods turn this into
		// the first index used.
		CurrentStaticSpawn = staticSpawnPoints.Length;
		CurrentStaticSpawn2 = staticSpawnPoints2.Length;
		CurrentStaticSpawn3 = staticSpawnPoints3.Length;
		CurrentDynamicSpawn = dynamicSpawnPoints.Length;
		CurrentDynamicSpawn2 = dynamicSpawnPoints2.Length;
		
		
			Debug.Log("Adv Spawner count " + seconds);
		
	}
	
	/// <summary>
	/// Counts dead soldiers in all five pools, ignoring canISpawn. Only when every soldier is dead
	/// does it reset ActiveEnemies.count and mark this spawner active again.
	/// </summary>
	public virtual void  checkSpawner (){
		
	
	int countDynamic = 0;
	int countDynamic2 = 0;
	int countTotalStaticDead = 0;
	int countTotalStaticDead2 = 0;
	int countStaticSoldierDead = 0;
	
	
	//Counts all the dead enemies
	
	for(var count=0; count < DynamicEnemy.Length; count++){
		
		
			if(DynamicEnemy[count].GetComponent<AdvancedSoldierAI>().isAlive() == false){
				
				countDynamic++;
			}
		}
	for(var count2=0; count2 < DynamicEnemy2.Length; count2++){
		
		
			if(DynamicEnemy2[count2].GetComponent<AdvancedSoldierBGAI>().isAlive() == false){
				
				countDynamic2++;
			}
		}
	
		
	for(var count3=0; count3 < StaticEnemy.Length; count3++){
		
		
			if(StaticEnemy[count3].GetComponent<RocketSoldier>().isAlive() == false){
				
				countTotalStaticDead++;
			}
		}
	
	for(var count4=0; count4 < StaticEnemy2.Length; count4++){
		
		
			if(StaticEnemy2[count4].GetComponent<EliteSoldierAI>().isAlive() == false){
				
				countTotalStaticDead2++;
				
			}
		}
		
		for(var count5=0; count5 < StaticEnemy3.Length; count5++){
		
		
			if(StaticEnemy3[count5].GetComponent<StaticSoldier>().isAlive() == false){
				
				countStaticSoldierDead++;
				
			}
		}
	// If the number of enemy soldiers dead equals the number of possible enenmy soldiers, respawn the points in the level.
	Debug.Log("checking spawn now...");
	Debug.Log("total static soldier dead =" + countStaticSoldierDead + "total elite dead =" + countTotalStaticDead2 + "total dynamicdead =" + countDynamic + "total static dead =" + countTotalStaticDead + "total dynamicdead 2 =" + countDynamic2);
		if( (countTotalStaticDead == StaticEnemy.Length) && countTotalStaticDead2 == StaticEnemy2.Length && countDynamic == DynamicEnemy.Length && countDynamic2 == DynamicEnemy2.Length  && countStaticSoldierDead == StaticEnemy3.Length) {
			
					ActiveEnemies.count = 0;
					
						isActive = true; 
					
				}
	
	}
	
	/// <summary>
	/// Revives every soldier, resets the alive counters to the spawn budgets, then launches first
	/// waves.
	/// </summary>
	public virtual void  reStartEnemies (){
	
		
		for(var count=0; count < DynamicEnemy.Length; count++){
			
			DynamicEnemy[count].GetComponent<AdvancedSoldierAI>().reStart();
			
					
			
		}
		
		for(var count1=0; count1 < DynamicEnemy2.Length; count1++){
			
			DynamicEnemy2[count1].GetComponent<AdvancedSoldierBGAI>().reStart();
			
					
			
		}
		
		for(var count2=0; count2 < StaticEnemy.Length; count2++){
			
			StaticEnemy[count2].GetComponent<RocketSoldier>().reStart();
			
		}
			for(var count4=0; count4 < StaticEnemy2.Length; count4++){
				
				StaticEnemy2[count4].GetComponent<EliteSoldierAI>().reStart();				
			
		}
		
		for(var count5=0; count5 < StaticEnemy3.Length; count5++){
				
				StaticEnemy3[count5].GetComponent<StaticSoldier>().reStart();				
			
		}
		
		// Budgets are copied before the Spawn calls below spend them, so the alive counters hold
		// the whole encounter's count. Example: totalStatic 6 gives alivestatic 6, even after a
		// first wave of 2 drops totalStatic to 4.
		alivestatic = totalStatic;
		alivestatic2 = totalStatic2;
		alivestatic3 = totalStatic3;
		alivedynamic = totalDynamic;
		alivedynamic2 = totalDynamic2;
		Debug.Log("Total Static Soldier = " + alivestatic3 + "Total elite Alive = " + alivestatic2 + "Total Rocket Alive = " + alivestatic + " Total Dynamic Alive = " + alivedynamic + " Total Dynamic 2 Alive = " + alivedynamic2);
		
		// Only four pools start here; StaticEnemy3 waits for the first Countdown spawn pass.
		SpawnDynamic();
		SpawnDynamic2();
		SpawnStatic();
		SpawnStatic2();
	}
	
	/// <summary>
	/// Each frame after the trigger has fired, this clears GGF.RELICFIRING whenever it is set.
	/// </summary>
	public virtual void Update (){
		
		// Turn of Relic Fire to allow player arms to react when the trigger is hit on this level.
		
		if(triggered == true && GGF.RELICFIRING == true){
			GGF.RELICFIRING = false;
		}
		
	}
	
	/// <summary>
	/// Only objects tagged Player start the encounter, and only on their first entry.
	/// </summary>
	public virtual void OnTriggerEnter ( Collider theCollision  ){ 
		
		
		
		if(theCollision.gameObject.tag == "Player"){
			
			if(triggered == false){
				// Random.Range with int arguments excludes the upper bound, so the index stays
				// inside spawnSfx, which must hold at least one clip.
				var ClipNum = Random.Range(0,spawnSfx.Length);
				GetComponent<AudioSource>().PlayOneShot(spawnSfx[ClipNum]);
				
				// Reset Enemies to Alive before spawning then proceed with countdown

				reStartEnemies();
				// First tick after 0.2 seconds, then one per second.
				InvokeRepeating("Countdown", .2f, 1.0f);					//Start Counter,
			
		}
			
			// Set outside the first-entry check, but still only for the player.
			triggered = true;
			
		}
	}
	
}
